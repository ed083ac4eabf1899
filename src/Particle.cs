using Microsoft.Xna.Framework;

namespace DistantGalaxies
{
    /// <summary>
    /// One particle of a ParticleSystem. Fields are public because the systems change them in
    /// place, for example p.Acceleration.X.
    /// </summary>
    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;
        public float Lifetime;
        public float TimeSinceStart;
        public float Scale;
        public float Rotation;
        public float RotationSpeed;

        /// <summary>
        /// A particle is alive until its lifetime runs out; then it goes back to the free pool.
        /// </summary>
        public bool Active
        {
            get { return TimeSinceStart < Lifetime; }
        }
    }
}
