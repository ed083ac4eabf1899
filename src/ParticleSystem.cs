using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    /// <summary>
    /// Base of the particle effects. A fixed pool of howManyEffects times maxNumParticles
    /// particles is made once; AddParticles takes free ones from it, so no more effects than that
    /// are alive at once. Positions are world positions; Draw subtracts the camera.
    /// </summary>
    public abstract class ParticleSystem : DrawableGameComponent
    {
        #region Constants set by the subclasses

        protected string textureFilename;

        protected float minInitialSpeed;
        protected float maxInitialSpeed;

        protected float minAcceleration;
        protected float maxAcceleration;

        protected float minLifetime;
        protected float maxLifetime;

        protected float minScale;
        protected float maxScale;

        protected int minNumParticles;
        protected int maxNumParticles;

        protected float minRotationSpeed;
        protected float maxRotationSpeed;

        protected BlendState blendState;

        #endregion

        #region Internal variables

        private Particle[] mParticles;
        private Queue<Particle> mFreeParticles;
        private Texture2D mTexture;
        private Vector2 mOrigin;
        private SpriteBatch mSpriteBatch;

        #endregion

        protected ParticleSystem(GameMain game, int howManyEffects)
            : base(game)
        {
            InitializeConstants();

            mParticles = new Particle[howManyEffects * maxNumParticles];
            mFreeParticles = new Queue<Particle>(mParticles.Length);
            for (int i = 0; i < mParticles.Length; i++)
            {
                mParticles[i] = new Particle();
                mFreeParticles.Enqueue(mParticles[i]);
            }
        }

        protected abstract void InitializeConstants();

        protected override void LoadContent()
        {
            mSpriteBatch = new SpriteBatch(GraphicsDevice);
            mTexture = Game.Content.Load<Texture2D>(textureFilename);
            mOrigin = new Vector2(mTexture.Width / 2, mTexture.Height / 2);
        }

        /// <summary>
        /// Starts between minNumParticles and maxNumParticles particles at the world position
        /// where, as many as the pool has free.
        /// </summary>
        public void AddParticles(Vector2 where)
        {
            int numParticles = Utils.RandomBetween(minNumParticles, maxNumParticles);

            for (int i = 0; i < numParticles && mFreeParticles.Count > 0; i++)
            {
                InitializeParticle(mFreeParticles.Dequeue(), where);
            }
        }

        /// <summary>
        /// Picks the particle's direction, speed, acceleration, lifetime, scale and rotation from
        /// the ranges the subclass set.
        /// </summary>
        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            Vector2 direction = PickRandomDirection();

            p.Position = where;
            p.Velocity = direction * Utils.RandomBetween(minInitialSpeed, maxInitialSpeed);
            p.Acceleration = direction * Utils.RandomBetween(minAcceleration, maxAcceleration);
            p.Lifetime = Utils.RandomBetween(minLifetime, maxLifetime);
            p.Scale = Utils.RandomBetween(minScale, maxScale);
            p.Rotation = Utils.RandomBetween(0, MathHelper.TwoPi);
            p.RotationSpeed = Utils.RandomBetween(minRotationSpeed, maxRotationSpeed);
            p.TimeSinceStart = 0;
        }

        protected virtual Vector2 PickRandomDirection()
        {
            float angle = Utils.RandomBetween(0, MathHelper.TwoPi);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            foreach (Particle p in mParticles)
            {
                if (!p.Active)
                    continue;

                p.Velocity += p.Acceleration * dt;
                p.Position += p.Velocity * dt;
                p.Rotation += p.RotationSpeed * dt;
                p.TimeSinceStart += dt;

                // Retired particles go back to the pool for the next effect.
                if (!p.Active)
                    mFreeParticles.Enqueue(p);
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            mSpriteBatch.Begin(SpriteSortMode.Deferred, blendState);

            foreach (Particle p in mParticles)
            {
                if (!p.Active)
                    continue;

                // Fades out over the particle's lifetime.
                float alpha = 1 - p.TimeSinceStart / p.Lifetime;

                mSpriteBatch.Draw(mTexture, p.Position - Camera.Position, null, Color.White * alpha,
                    p.Rotation, mOrigin, p.Scale, SpriteEffects.None, 0);
            }

            mSpriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
