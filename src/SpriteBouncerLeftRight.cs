/*
 * A fire projectile that runs sideways at Speed pixels per second. It turns around whenever its
 * move is blocked, and once its bounces are used up it vanishes in a small puff of smoke.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace DistantGalaxies
{
    class SpriteBouncerLeftRight : Sprite
    {
        int mBounces;
        /// <summary>
        /// A value of 1 means moving right and 0 means moving left. It always starts at 1.
        /// </summary>
        int mXDirection;
        

        public SpriteBouncerLeftRight(int bounces)
        {
            mBounces = bounces;
 			mXDirection = 1;
        }
        public void LoadContent(ContentManager theContentManager)
        {
            LoadContent(theContentManager, "Sprites/firebouncer1", 2);
            Speed = 160;
            Score = 0;
            EnergyMax = 3;
            Energy = 3;

            Damage = 2;
        }
        public override void Update(GameTime theGameTime)
        {
            Vector2 val = Vector2.Zero;
            
            if (mXDirection == 1) val.X = val.X + 1; else val.X = val.X - 1; 

            val = Position + val * this.Speed * (float)theGameTime.ElapsedGameTime.TotalSeconds;

            ValidatePosition(theGameTime, val);

            // If Position.X differs from the requested X after validation, the move is treated as
            // a hit: the direction flips and one bounce is spent.
            if (Position.X != val.X)
            {
                if (mXDirection == 1) mXDirection = 0; else mXDirection = 1; mBounces--;
                // With 3 bounces the sprite turns at its first three hits. At the fourth hit the
                // count drops to -1 and the sprite is disabled.
                if (mBounces < 0)
                {
                    Vector2 vec = Vector2.Zero;
                    vec.X = Position.X + DisplayWidth / 2;
                    vec.Y = Position.Y + DisplayHeight / 2;

                    GameMain.Smoke.SetSmall();
                    GameMain.Smoke.AddParticles(vec);

                    mStatus = Sprite.Status.Disabled;
                }

            }

            base.Update(theGameTime);
        }

        public override void ProcessObject(UInt16 p0, int y, int x)
        {
        }
    }
}
