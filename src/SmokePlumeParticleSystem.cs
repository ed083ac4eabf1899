/*
 * Configures a particle system for slow, long-lived smoke puffs that rise and drift to the right.
 * InitializeConstants sets the ranges the base class draws from, and the two overrides bend each
 * particle's launch direction and add a sideways acceleration.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace DistantGalaxies
{

    public class SmokePlumeParticleSystem : ParticleSystem
    {

        public SmokePlumeParticleSystem(GameMain game, int howManyEffects)
            : base(game, howManyEffects)
        {
        }


        protected override void InitializeConstants()
        {
            textureFilename = "smoke";

            minInitialSpeed = 20;
            maxInitialSpeed = 100;

            minAcceleration = 0;
            maxAcceleration = 0;

            minLifetime = 5;
            maxLifetime = 7;

            minScale = 0.5f;
            maxScale = 1.0f;

            minNumParticles = 7;
            maxNumParticles = 15;

            minRotationSpeed = -MathHelper.PiOver4 / 2.0f;
            maxRotationSpeed = MathHelper.PiOver4 / 2.0f;

            blendState = BlendState.AlphaBlend;

            DrawOrder = 100;
        }
            

        protected override Vector2 PickRandomDirection()
        {
            // An angle of 80 to 100 degrees with Y negated points mostly up on screen, e.g. 90
            // degrees gives (0, -1) and 80 gives about (0.17, -0.98).
            float angle = Utils.RandomBetween(MathHelper.ToRadians(80.0f), MathHelper.ToRadians(100.0f));
            Vector2 vector = Vector2.Zero;
            vector.X = (float)Math.Cos(angle);
            vector.Y = -(float)Math.Sin(angle);

            return vector;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Added after the base has set up the particle, so every puff gains a rightward push
            // of 10 to 50 on top of whatever the base chose.
            p.Acceleration.X += Utils.RandomBetween(10, 50);
        }



    }
}
