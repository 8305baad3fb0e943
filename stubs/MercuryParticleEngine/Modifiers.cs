// A small working replacement for the Mercury particle engine: the controller and modifiers
// that Game1 applies to its emitter.
//
// The three-value modifiers read their arguments as (initial, middle, middle position, final,
// variation): the value runs from initial at birth to middle at the middle position (a share of
// the life, 0..1), then to final at death. The variation (0..255) moves each particle's middle
// position by up to half of variation / 255 either way, so particles do not change in step.
using Microsoft.Xna.Framework;
using MercuryParticleEngine.Emitters;

namespace MercuryParticleEngine.Modifiers
{
    public abstract class Modifier
    {
        // Once per update for the emitter as a whole.
        public virtual void Update(Emitter emitter, float seconds)
        {
        }

        // Once per update for each live particle; age runs from 0 at birth to 1 at death.
        public virtual void Process(Particle particle, float age)
        {
        }
    }

    // Triggers its emitter every period of game time.
    public class TimedTriggerController : Modifier
    {
        float period;
        float waited;

        // Milliseconds between triggers.
        public TimedTriggerController(int period)
        {
            this.period = period;
        }

        public override void Update(Emitter emitter, float seconds)
        {
            waited += seconds * 1000;
            while (waited >= period)
            {
                waited -= period;
                emitter.Trigger();
            }
        }
    }

    // A value that runs from initial through middle to final over each particle's life.
    public abstract class ThreeValueModifier : Modifier
    {
        Vector3 initial;
        Vector3 middle;
        float middlePosition;
        Vector3 final;
        byte variation;

        protected ThreeValueModifier(Vector3 initial, Vector3 middle, float middlePosition, Vector3 final, byte variation)
        {
            this.initial = initial;
            this.middle = middle;
            this.middlePosition = middlePosition;
            this.final = final;
            this.variation = variation;
        }

        protected Vector3 ValueAt(Particle particle, float age)
        {
            float m = MathHelper.Clamp(middlePosition + (particle.Seed - 0.5f) * variation / 255f, 0.001f, 0.999f);
            return age < m ? Vector3.Lerp(initial, middle, age / m) : Vector3.Lerp(middle, final, (age - m) / (1 - m));
        }
    }

    public class Opacity3Modifier : ThreeValueModifier
    {
        public Opacity3Modifier(float initial, float middle, float middlePosition, float final, byte variation)
            : base(new Vector3(initial), new Vector3(middle), middlePosition, new Vector3(final), variation)
        {
        }

        public override void Process(Particle particle, float age)
        {
            particle.Opacity = ValueAt(particle, age).X;
        }
    }

    public class Color3Modifier : ThreeValueModifier
    {
        public Color3Modifier(Vector3 initial, Vector3 middle, float middlePosition, Vector3 final, byte variation)
            : base(initial, middle, middlePosition, final, variation)
        {
        }

        public override void Process(Particle particle, float age)
        {
            particle.Color = ValueAt(particle, age);
        }
    }

    // Scale runs from initial at birth to final at death.
    public class Scale2Modifier : Modifier
    {
        float initial;
        float final;

        public Scale2Modifier(float initial, float final)
        {
            this.initial = initial;
            this.final = final;
        }

        public override void Process(Particle particle, float age)
        {
            particle.Scale = MathHelper.Lerp(initial, final, age);
        }
    }

    // Turns each particle by its amount (radians) every update.
    public class ParticleRotationModifier : Modifier
    {
        float amount;

        public ParticleRotationModifier(float amount)
        {
            this.amount = amount;
        }

        public override void Process(Particle particle, float age)
        {
            particle.Rotation += amount;
        }
    }
}
