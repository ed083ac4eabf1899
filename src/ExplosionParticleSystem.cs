/*
 * Sets up a ParticleSystem subclass for bright explosion bursts. InitializeConstants supplies the
 * default ranges, and SetSmall and SetMedium overwrite the speed, scale, count and spin ranges for
 * lighter bursts. InitializeParticle makes every particle slow to rest over its life. The Set
 * methods only change fields, so they affect particles added afterwards and stay in force until
 * another call changes them; callers invoke one right before AddParticles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    /// <summary>
    /// Custom particle system for making an explosion.
    /// </summary>
    public class ExplosionParticleSystem : ParticleSystem
    {
        public ExplosionParticleSystem(GameMain game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "explosion";

            // The base class draws each value between its min and max. The acceleration range has
            // no lasting effect, because InitializeParticle overwrites every particle's
            // acceleration.
            minInitialSpeed = 40;
            maxInitialSpeed = 500;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.5f;
            maxLifetime = 1.0f;

            minScale = 0.3f;
            maxScale = 1.0f;

            minNumParticles = 20;
            maxNumParticles = 25;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            // Additive blending brightens where particles overlap, and DrawOrder 200 draws this
            // system after the smoke system at 100, so fire sits on top of smoke.
            blendState = BlendState.Additive;

            DrawOrder = 200;
        }

        /// <summary>
        /// Equal min and max fix the launch speed at 30, and a small burst has only 3 to 5
        /// particles.
        /// </summary>
        public void SetSmall()
        {
            minInitialSpeed = 30;
            maxInitialSpeed = 30;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.5f;
            maxLifetime = 1.0f;

            minScale = 0.05f;
            maxScale = 0.1f;

            minNumParticles = 3;
            maxNumParticles = 5;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
        }

        public void SetMedium()
        {
            minInitialSpeed = 30;
            maxInitialSpeed = 30;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 0.5f;
            maxLifetime = 1.0f;

            minScale = 0.2f;
            maxScale = 0.4f;

            minNumParticles = 5;
            maxNumParticles = 10;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
        }


        /// <summary>
        /// With a launch speed of 300 and a lifetime of 0.75, acceleration becomes -400 per second
        /// squared, which brings the speed to 0 exactly as the particle expires.
        /// </summary>
        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // The base class chooses an initial velocity, and then this subclass
            // modifies the particle's acceleration so that its velocity drops
            // to zero over its lifetime.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
