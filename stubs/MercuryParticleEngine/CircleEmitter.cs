// A small working replacement for the Mercury particle engine: releases particles inside a
// circle around Position.
using System;
using Microsoft.Xna.Framework;

namespace MercuryParticleEngine.Emitters
{
    public class CircleEmitter : Emitter
    {
        // LINEAR moves each particle straight out from the centre.
        public enum RadialSpread
        {
            LINEAR
        }

        float radius;
        float innerRadius;
        bool ring;
        RadialSpread spread;

        // Particles start between innerRadius and radius from the centre, or on the rim alone
        // when ring is set.
        public CircleEmitter(float radius, float innerRadius, bool ring, RadialSpread spread)
        {
            this.radius = radius;
            this.innerRadius = innerRadius;
            this.ring = ring;
            this.spread = spread;
        }

        protected override void Release(Particle particle, float speed)
        {
            double angle = random.NextDouble() * Math.PI * 2;
            Vector2 direction = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
            float distance = ring ? radius : innerRadius + (radius - innerRadius) * (float)random.NextDouble();
            particle.Position = Position + direction * distance;
            if (spread == RadialSpread.LINEAR)
            {
                particle.Velocity = direction * speed;
            }
        }
    }
}
