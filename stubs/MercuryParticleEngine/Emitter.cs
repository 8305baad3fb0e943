// A small working replacement for the Mercury particle engine: an emitter releases particles
// when its controller triggers it, moves and ages them, and lets its modifiers change them.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MercuryParticleEngine.Modifiers;

namespace MercuryParticleEngine.Emitters
{
    public abstract class Emitter
    {
        public Vector2 Position;
        public int DischargeQuantity = 1;
        // Milliseconds.
        public int ParticleLifespan = 1000;
        // Pixels per second, give or take ParticleSpeedRange.
        public float ParticleSpeed;
        public float ParticleSpeedRange;
        public string ImageStrip;
        public int Frame;

        protected Random random = new Random();
        List<Modifier> modifiers = new List<Modifier>();
        List<Particle> particles = new List<Particle>();

        public void ApplyModifier(Modifier modifier)
        {
            modifiers.Add(modifier);
        }

        // Releases DischargeQuantity particles at once.
        public void Trigger()
        {
            for (int i = 0; i < DischargeQuantity; i++)
            {
                Particle particle = new Particle();
                float speed = ParticleSpeed + ParticleSpeedRange * (float)(random.NextDouble() * 2 - 1);
                Release(particle, speed);
                particle.Lifespan = ParticleLifespan;
                particle.Seed = (float)random.NextDouble();
                particles.Add(particle);
            }
        }

        // Sets the new particle's position and velocity.
        protected abstract void Release(Particle particle, float speed);

        public void Update(float seconds)
        {
            foreach (Modifier modifier in modifiers)
            {
                modifier.Update(this, seconds);
            }
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                Particle particle = particles[i];
                particle.Age += seconds * 1000;
                if (particle.Age >= particle.Lifespan)
                {
                    particles.RemoveAt(i);
                    continue;
                }
                particle.Position += particle.Velocity * seconds;
                foreach (Modifier modifier in modifiers)
                {
                    modifier.Process(particle, particle.Age / particle.Lifespan);
                }
            }
        }

        // Each particle is drawn as frame Frame of the strip, tinted by its colour and opacity,
        // scaled and rotated about its centre.
        public void Draw(SpriteBatch sprites, ImageStrip strip)
        {
            Rectangle source = strip.FrameRectangle(Frame);
            Vector2 origin = new Vector2(strip.FrameWidth / 2f, strip.FrameHeight / 2f);
            foreach (Particle particle in particles)
            {
                Color tint = new Color(particle.Color) * particle.Opacity;
                sprites.Draw(strip.Texture, particle.Position, source, tint, particle.Rotation, origin, particle.Scale, SpriteEffects.None, 0);
            }
        }
    }
}
