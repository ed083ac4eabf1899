/*
 * A fixed turret that loads its left-facing image for orientation 0 and its right-facing image
 * otherwise. When the main sprite is within 300 * Scale and on the side the cannon faces, a random
 * check may fire a following chaser bullet of type 4, and the cannon shows frame 1. When the main
 * sprite is out of range or the check fails, it shows frame 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace DistantGalaxies
{
    class SpriteCannon : Sprite
    {
        private byte mOrientation;

        public SpriteCannon(byte orientation)
        {
            mOrientation = orientation;
        }
        public void LoadContent(ContentManager theContentManager)
        {
            if (mOrientation == 0)  LoadContent(theContentManager, "Sprites/cannon1left", 2);
            else LoadContent(theContentManager, "Sprites/cannon1right", 2);
            // Frames are set by hand in Update, so automatic animation is turned off.
            AutoIncreaseFrame = false;
            EnergyMax = 3;
            Energy = 3;
            Damage = 20;
            Stats.Enemies++;
        }
        public override void Update(GameTime theGameTime)
        {
            ValidatePosition(theGameTime, Position);

            base.Update(theGameTime);

            // The random draw runs from 0 to DifficultyBullets inclusive, and the cannon fires
            // only on values under 200. A larger setting makes shots rarer: for example, 1999
            // gives one chance in ten per frame.
            if (Vector2.Distance(GameMain.SpriteMain.Position, Position) < 300 * Scale &&
                Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 200)
            {
                if ((mOrientation == 1 && GameMain.SpriteMain.Position.X > Position.X + DisplayWidth) ||
                    (mOrientation == 0 && GameMain.SpriteMain.Position.X < Position.X))
                {
                    SpriteBulletChaser sb = new SpriteBulletChaser(true,4);
                    sb.LoadContent(mContentManager);
                    // The bullet is centred on the cannon's left or right edge, 3 pixels above the
                    // cannon's vertical middle.
                    if (mOrientation == 0) sb.Position = new Vector2(Position.X - sb.DisplayWidth / 2,
                                                Position.Y + DisplayHeight / 2 - 3);
                    else sb.Position = new Vector2(Position.X + DisplayWidth - sb.DisplayWidth / 2,
                                                 Position.Y + DisplayHeight / 2 - 3);
                    SpriteList.Add(sb);
                    FrameNumber = 1;
                }
            }
            else
                FrameNumber = 0;
        }
    }
}
