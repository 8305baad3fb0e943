// A small working replacement for the Mercury particle engine: one particle's state.
using Microsoft.Xna.Framework;

namespace MercuryParticleEngine
{
    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public float Age;
        public float Lifespan;
        public Vector3 Color = Vector3.One;
        public float Opacity = 1;
        public float Scale = 1;
        public float Rotation;
        // A random number in 0..1 drawn at release, which the modifiers use for their variation.
        public float Seed;
    }
}
