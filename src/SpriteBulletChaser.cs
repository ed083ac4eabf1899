/*
 * A bullet that flies in a straight line from where it stands on its first update toward a target
 * chosen at construction, either near the main sprite or a random spot in view. Its progress grows
 * by Speed per second, measured along the longer axis of the trip, and it keeps going past the
 * target. It ends with a small explosion when validation reports a collision, or with small smoke
 * once it strays farther than its maximum distance from its start.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace DistantGalaxies
{
    class SpriteBulletChaser : Sprite
    {
        private Vector2 mPositionDest;
        private Vector2 mPositionOrig;

        /// <summary>
        /// mt is the distance covered along the longer axis, and mT is that axis's full length, at
        /// least 1. Their ratio is the interpolation fraction.
        /// </summary>
        private double mt;
        private double mT;
        private int mMaxDistance;
        private int mBulletType;

        public SpriteBulletChaser(bool follow,int bulletType)
        {
            mBulletType = bulletType;
            mt = 0;
            // The value (-1,-1) marks the start point as not yet taken. Update fills it from
            // Position on the first frame, after the creator has placed the bullet, because
            // Position is only set once construction has finished.
            mPositionOrig.X = -1;
            mPositionOrig.Y = -1;
            if (follow)
            {
                 // A following bullet aims within 25 pixels either way of where the main sprite is
                 // at creation. The target is never updated afterwards.
                 mPositionDest.X = GameMain.SpriteMain.Position.X + Utils.RandomBetween(-25, 25);
                 mPositionDest.Y = GameMain.SpriteMain.Position.Y + Utils.RandomBetween(-25, 25);
            }
            else
            {
                // Otherwise X can be any column of the visible screen. Y lies between the main
                // sprite and either the bottom or the top of the view, depending on the comparison
                // below.
                mPositionDest.X = Camera.Position.X + Utils.RandomBetween(0, GameMain.ScreenWidth - 1);
                if (Position.Y < GameMain.SpriteMain.Position.Y)
                {
                    float max = (Camera.Position.Y + GameMain.ScreenHeight - GameMain.SpriteMain.Position.Y);
                    mPositionDest.Y = GameMain.SpriteMain.Position.Y + Utils.RandomBetween(0, max);
                }
                else {
                    
                    float max = (GameMain.SpriteMain.Position.Y - Camera.Position.Y);
                    mPositionDest.Y = Camera.Position.Y + Utils.RandomBetween(0, max);
                }
                   

            }

        }

        public void LoadContent(ContentManager theContentManager)
        {
            // Types 7 and 4 each get their own image and damage. Every other value, 2 and 3
            // included, falls back to bullet2 with damage 1.
            switch (mBulletType)
            {
                case 7:
                    LoadContent(theContentManager, "Sprites/bullet7", 3);
                    Damage = 3;
                    break;
                case 4:
                    LoadContent(theContentManager, "Sprites/bullet4", 3);
                    Damage = 2;
                    break;
                case 3:
                case 2:
                default:
                    LoadContent(theContentManager, "Sprites/bullet2", 3);
                    Damage = 1;
                    break;

            }
            
            // Speed is a random whole number from 50 to 150, both ends included. Callers may
            // overwrite it afterwards, as the skipper does with 300.
            Speed = Utils.RandomBetween(50, 150);
            // The range scales with Scale: at Scale 1 the bullet is removed once it strays more
            // than 300 pixels from its start.
            mMaxDistance = (int)(300 * Scale);
        }
        public override void Update(GameTime theGameTime)
        {
            // Calculate line formula if this is the first time
            if (mPositionOrig.X == -1 && mPositionOrig.Y == -1)
            {
                mPositionOrig = Position;
                int difX = (int)Math.Abs(mPositionDest.X - mPositionOrig.X);
                int difY = (int)Math.Abs(mPositionDest.Y - mPositionOrig.Y);
                // Example: for a start at (0,0) and a target at (120,50), mT is 120. At Speed 60
                // the fraction reaches 1 after two seconds.
                if (difX > difY) mT = difX;
                else mT = Math.Max(difY, 1);
            }
            // The fraction is taken before mt advances, so the first frame sits at the origin. It
            // keeps growing past 1, and the bullet continues past the destination along the same
            // line.
            double fraction = (mt / mT);

            mt = mt + Speed * (float)(theGameTime.ElapsedGameTime.TotalSeconds);
            Vector2 vPosition = Vector2.Zero;
            // This is linear interpolation between the origin and the target, truncated to whole
            // pixels.
            vPosition.X = (int)(fraction * mPositionDest.X + (1 - fraction) * mPositionOrig.X);
            vPosition.Y = (int)(fraction * mPositionDest.Y + (1 - fraction) * mPositionOrig.Y);

            bool collided;
            ValidatePosition(theGameTime, vPosition,out collided);

            // In case the bullet collided, or traveled too far from the source,
            // produce a little explosion in order to simulate the damage and free
            // memory/resources

            if (collided ||
                Vector2.Distance(mPositionOrig, Position) > mMaxDistance )
            {
                Vector2 position = Vector2.Zero;
                position.X = Position.X + DisplayWidth / 2;
                position.Y = Position.Y + DisplayHeight / 2;

                if (collided)
                {
                    GameMain.Explosion.SetSmall();
                    GameMain.Explosion.AddParticles(position);
                }
                else
                {
                    GameMain.Smoke.SetSmall();
                    GameMain.Smoke.AddParticles(position);
                }
                
                
             
                mStatus = Sprite.Status.Disabled;
            }
            base.Update(theGameTime);
        }
        public override void ProcessObject(UInt16 p0, int y, int x)
        {
        }
    }
}
