// A small working replacement for the Mercury particle engine, which no registry serves.
// Written from Game1's calls only: a drawable game component that joins its game when it is
// made, loads its image strips, updates its emitters every frame and draws their particles.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MercuryParticleEngine.Emitters;

namespace MercuryParticleEngine
{
    public class ParticleSystem : DrawableGameComponent
    {
        public Dictionary<string, ImageStrip> ImageStrips = new Dictionary<string, ImageStrip>();
        List<Emitter> emitters = new List<Emitter>();
        ContentManager content;
        SpriteBatch sprites;

        public ParticleSystem(Game game)
            : base(game)
        {
            game.Components.Add(this);
        }

        public void AddEmitter(Emitter emitter)
        {
            emitters.Add(emitter);
        }

        protected override void LoadContent()
        {
            content = new ContentManager(Game.Services);
            sprites = new SpriteBatch(GraphicsDevice);
            foreach (ImageStrip strip in ImageStrips.Values)
            {
                strip.Texture = content.Load<Texture2D>(strip.Asset.Replace('\\', '/'));
            }
        }

        protected override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (Emitter emitter in emitters)
            {
                emitter.Update(seconds);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            sprites.Begin();
            foreach (Emitter emitter in emitters)
            {
                emitter.Draw(sprites, ImageStrips[emitter.ImageStrip]);
            }
            sprites.End();
        }
    }
}
