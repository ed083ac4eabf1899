/*
 * A bullet that flies straight up at a fixed speed until one of three things happens: it travels
 * past its range, ValidatePosition reports an impact, or it touches an eligible sprite in
 * SpriteList. A hit spends the bullet on one target and subtracts its Damage from that target's
 * Energy. If the hit is a kill, it updates the score and kill stats and plays an explosion sound.
 * The creator must set mStartPosition, because range is measured from it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    class SpriteBullet : Sprite
    {

        /// <summary>
        /// Set by the spawning code; the range check measures distance from this point.
        /// </summary>
        public Vector2 mStartPosition;
        private int mMaxDistance;

        public SpriteBullet(int maxDistance, int damage)
        {
            Damage = damage;
            mMaxDistance = maxDistance;
        }

        public void LoadContent(ContentManager theContentManager)
        {
            // Damage picks the texture and frame count; any value other than 1 to 4 uses bullet6.
            switch (Damage)
            {
                case 1:
                    base.LoadContent(theContentManager, "Sprites/bullet1", 4);
                    break;
                case 2:
                    base.LoadContent(theContentManager, "Sprites/bullet4", 3);
                    break;
                case 3:
                    base.LoadContent(theContentManager, "Sprites/bullet5", 3);
                    break;
                case 4:
                    base.LoadContent(theContentManager, "Sprites/bullet3", 10);
                    break;
                default:
                    base.LoadContent(theContentManager, "Sprites/bullet6", 3);
                    break;
            }
            Speed = 200;
            // Scaled after the base load, e.g. a range of 300 with Scale 0.5 becomes 150.
            mMaxDistance = (int)(mMaxDistance * Scale);

        }

        public override void Update(GameTime theGameTime)
        {
            Vector2 aDirection = Vector2.Zero;
            Vector2 aVelocity = Vector2.Zero;
            
            // Negative Y moves up on screen, so the bullet climbs at Speed units per second.
            aDirection.Y = -1;
            aVelocity.Y = Speed;

            Vector2 aPossiblePosition = Position;
            aPossiblePosition += aDirection * aVelocity * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            
            bool aImpact;
            ValidatePosition(theGameTime, aPossiblePosition, out aImpact);

            if (Vector2.Distance(mStartPosition, Position) > mMaxDistance || aImpact)
            {
                Vector2 aVector = Vector2.Zero;
                aVector.X = Position.X + DisplayWidth / 2;
                aVector.Y = Position.Y + DisplayHeight / 2;

                // A wall impact gets an explosion plus smoke; running out of range leaves only
                // smoke.
                if (aImpact)
                {
                    GameMain.Explosion.SetSmall();
                    GameMain.Explosion.AddParticles(aVector);
                }
                GameMain.Smoke.SetSmall();
                GameMain.Smoke.AddParticles(aVector);

                mStatus = Status.Disabled;
            }
            else
            {
                //Comprobamos si ha impactado en algo
                int i = SpriteList.mSpriteList.Count - 1;
                // Walks the list from the end, so later-added sprites are tested first. It skips
                // itself, non-Idle sprites, the other bullet kinds and SpriteBouncerLeftRight.
                while (i >= 0)
                {
                    Sprite aSprite = SpriteList.mSpriteList[i];
                    if (aSprite != this && aSprite.StatusCurrent == Status.Idle
                        && aSprite.GetType() != typeof(SpriteBullet)
                        && aSprite.GetType() != typeof(SpriteBulletChaser)
                        && aSprite.GetType() != typeof(SpriteBulletDirect)
                        && aSprite.GetType() != typeof(SpriteBouncerLeftRight)
                        && CheckCollision(aSprite))
                    {
                        Vector2 aVector = Vector2.Zero;
                        aVector.X = Position.X + DisplayWidth / 2;
                        aVector.Y = Position.Y + DisplayHeight / 2;

                        GameMain.Explosion.SetSmall();
                        GameMain.Explosion.AddParticles(aVector);

                        GameMain.Smoke.SetSmall();
                        GameMain.Smoke.AddParticles(aVector);

                        mStatus = Status.Disabled;


                        Stats.BulletsImpact++;

                        aSprite.Energy -= Damage;
                        // Energy stops at 0, so damage beyond the energy left also counts the
                        // kill here.
                        if (aSprite.Energy == 0)
                        {
                            Stats.Score += aSprite.Score;
                            if (aSprite.GetType() != typeof(SpriteStatic))//Si no es una mina las estadisticas no cuentan como que lo ha matado
                                Stats.EnemiesKilled++;

                            if (Utils.RandomBetween(0, 1)==0)
                                Audio.Play("explosion1");
                            else
                                Audio.Play("explosion2");
                        }
                        // Stops after the first hit, so one bullet damages at most one sprite.
                        break;
                    }
                    i--;
                }


            }

            base.Update(theGameTime);

        }

        public override void ProcessObject(ushort p0, int y, int x)
        {
        }

    }
}
