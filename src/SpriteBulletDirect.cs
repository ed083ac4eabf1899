/*
 * An enemy bullet fired along a fixed direction at a random speed. It flies until ValidatePosition
 * reports an impact or it gets 200 scaled units from where its first Update found it. An impact
 * ends in an explosion; running out of range ends in smoke.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteBulletDirect : Sprite
    {

        private Vector2 mDirection;
        private Vector2 mPositionOrig;
        private int mMaxDistance;
        private int mBulletType;

        public SpriteBulletDirect(Vector2 direction,int bulletType)
        {
            
            mBulletType=bulletType;
            mDirection = direction;
            // Zero marks the start point as unset; Update captures Position then, because the
            // spawner sets Position after construction.
            mPositionOrig = Vector2.Zero;

        }

        public void LoadContent(ContentManager theContentManager)
        {
            // Types 2, 3 and any unlisted type share the bullet2 texture.
            switch (mBulletType)
            {
                case 7: base.LoadContent(theContentManager, "Sprites/bullet7", 3);
                        Damage = 3;
                    break;
                case 4: base.LoadContent(theContentManager, "Sprites/bullet4", 3);
                        Damage = 2;
                    break;
                case 2:
                case 3:
                default: base.LoadContent(theContentManager, "Sprites/bullet2", 3);
                        Damage = 1;
                    break;
            }
            // Each bullet draws its own speed of 100 to 200 units per second.
            Speed = Utils.RandomBetween(100, 200);
            Damage = 1;
            mMaxDistance = (int)(200*Scale);
        }

        public override void Update(GameTime theGameTime)
        {

            if (mPositionOrig == Vector2.Zero)
                mPositionOrig = Position;

            Vector2 aVelocity = Vector2.Zero;
            // Only exact ±1 components move the bullet on an axis; a diagonal (1, 1) covers about
            // 1.41 × Speed per second.
            if (mDirection.X == 1)
                aVelocity.X += 1;
            else if (mDirection.X == -1)
                aVelocity.X -= 1;

            if (mDirection.Y == 1)
                aVelocity.Y += 1;
            else if (mDirection.Y == -1)
                aVelocity.Y -= 1;

            Vector2 aPossiblePosition = Position + aVelocity * Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            bool aImpact;
            ValidatePosition(theGameTime, aPossiblePosition,out aImpact);

            if (aImpact || Vector2.Distance(mPositionOrig, Position) > mMaxDistance)
            {
                Vector2 aVector = Vector2.Zero;
                aVector.X = Position.X + DisplayWidth / 2;
                aVector.Y = Position.Y + DisplayHeight / 2;

                if (aImpact)
                {
                    GameMain.Explosion.SetSmall();
                    GameMain.Explosion.AddParticles(aVector);
                }
                else
                {
                    GameMain.Smoke.SetSmall();
                    GameMain.Smoke.AddParticles(aVector);
                }
                mStatus = Status.Disabled;
            }

           base.Update(theGameTime);
        }

        public override void ProcessObject(ushort p0, int y, int x)
        {
        }

    }
}
