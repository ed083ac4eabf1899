/*
 * Implements an enemy that patrols left and right, reversing whenever it is more than 80 pixels
 * from where the current leg began, and drifts down while above the camera's top edge. When built
 * with fire set to true it also rolls each frame to launch a chaser bullet from its centre while
 * the main sprite is within 180 × Scale pixels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DistantGalaxies
{
    class SpriteWaveBoss : Sprite
    {
        int mDirectionX;
        Vector2 mPositionOrig;
        bool mFire;

        public SpriteWaveBoss(bool fire)
            : base()
        {
            mFire = fire;
            mDirectionX = Cons.DIRECTION_RIGHT;
            mPositionOrig = Vector2.Zero;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/ufo4", 3);
            StopScrollUntilDies();
            Speed = 70;
            EnergyMax = 5;
            Energy = 5;
            Score = 175;
            Stats.Enemies++;
        }

        public override void Update(GameTime theGameTime)
        {
            Vector2 nextPosition = Vector2.Zero;

            // Vector2.Zero marks an unset anchor, so the first Update takes the current position
            // as the start of the first leg.
            if (mPositionOrig == Vector2.Zero) mPositionOrig = Position;

            if (mDirectionX == Cons.DIRECTION_RIGHT) nextPosition.X += 1;
            else nextPosition.X -= 1;

            if (Position.Y < Camera.Position.Y) nextPosition.Y += 1;

            nextPosition = Position + nextPosition * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            ValidatePosition(theGameTime, nextPosition);

            // The test uses straight-line distance, so downward drift counts too; at Speed 70 a
            // purely horizontal leg takes about 1.15 s.
            if (Vector2.Distance(mPositionOrig, Position) > 80)
            {
                if (mDirectionX == Cons.DIRECTION_RIGHT) mDirectionX = Cons.DIRECTION_LEFT;
                else mDirectionX = Cons.DIRECTION_RIGHT;
                mPositionOrig = Position;
            }

            if (mFire && Vector2.Distance(GameMain.SpriteMain.Position, Position) < 180 * Scale)
            {
                if (Utils.RandomBetween(0, Constants.Settings.DifficultyBullets) < 500)
                {
                    SpriteBulletChaser sprite = new SpriteBulletChaser(true,2);
                    sprite.LoadContent(mContentManager);
                    sprite.Position = new Vector2(Position.X + DisplayWidth / 2, Position.Y + DisplayHeight / 2);
                    SpriteList.Add(sprite);
                }
            }

            base.Update(theGameTime);
        }


    }
}
