/*
 * Sets up a ParticleSystem subclass for the smoke that goes with explosions, using slower,
 * longer-lived and larger particles than the fire burst. InitializeConstants sets the defaults.
 * SetSmall and SetMedium replace them with a fixed speed and lifetime and fewer, smaller puffs. As
 * in the explosion system, the chosen values stay in force for every later AddParticles call until
 * they are changed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DistantGalaxies
{
    /// <summary>
    /// Custom particle system for making an explosion with smoke.
    /// </summary>
    public class ExplosionSmokeParticleSystem : ParticleSystem
    {
        public ExplosionSmokeParticleSystem(GameMain game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }

        protected override void InitializeConstants()
        {
            textureFilename = "smoke";

            minInitialSpeed = 20;
            maxInitialSpeed = 200;

            minAcceleration = -10;
            maxAcceleration = -50;

            minLifetime = 1.0f;
            maxLifetime = 2.5f;

            minScale = 1.0f;
            maxScale = 2.0f;

            minNumParticles = 10;
            maxNumParticles = 20;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            // Alpha blending lets the smoke cover what lies beneath instead of brightening it, and
            // DrawOrder 100 draws it before the explosion system's 200.
            blendState = BlendState.AlphaBlend;

            DrawOrder = 100;
        }

        public void SetSmall()
        {
            minInitialSpeed = 10;
            maxInitialSpeed = 10;

            minAcceleration = -10;
            maxAcceleration = -50;

            minLifetime = 1.0f;
            maxLifetime = 1.0f;

            minScale = 0.1f;
            maxScale = 0.1f;

            // A small puff is exactly two particles of scale 0.1 that live one second.
            minNumParticles = 2;
            maxNumParticles = 2;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
        }

        public void SetMedium()
        {
            minInitialSpeed = 10;
            maxInitialSpeed = 10;

            minAcceleration = -10;
            maxAcceleration = -50;

            minLifetime = 1.0f;
            maxLifetime = 1.0f;

            minScale = 0.5f;
            maxScale = 0.8f;

            minNumParticles = 3;
            maxNumParticles = 7;

            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;
        }
    }
}
