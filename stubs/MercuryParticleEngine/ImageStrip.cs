// A small working replacement for the Mercury particle engine: a texture of equal frames side by
// side, of which an emitter draws one.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MercuryParticleEngine
{
    public class ImageStrip
    {
        public string Name;
        public string Asset;
        public int FrameWidth;
        public int FrameHeight;
        public int Frames;
        public Texture2D Texture;

        public ImageStrip(string name)
        {
            Name = name;
        }

        // Frames are counted from 0, left to right.
        public Rectangle FrameRectangle(int frame)
        {
            return new Rectangle((frame % Frames) * FrameWidth, 0, FrameWidth, FrameHeight);
        }
    }
}
