/*
 * Holds one enemy on a grid whose cell indices bunnyX and bunnyY look up screen positions in the
 * caller's coordinate arrays. The constructor builds a fixed 50 by 50 hit box and picks a texture
 * from the type string. Draw then picks the texture again from bunnyHit on every call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace WindowsGame1
{
    class Bunny
    {

        public int bunnyX;
        public int bunnyY;
        public BoundingBox bunnyBox;
        /// <summary>
        /// Hit counter starting at 0; Draw maps 0, 1 and 2 to textures, and any other value keeps
        /// the previous texture.
        /// </summary>
        public int bunnyHit;
        public Texture2D bunnyType;
        ContentManager content;
        public string type;
     
        public Bunny(int x,int y,string type,int[] enemyXcoord,int[] enemyYcoord,ContentManager C)
        {
            this.type=type;
            bunnyX=x;
            bunnyY=y;
            bunnyHit=0;
            content=C;
            // Hit box is the drawn 50 by 50 at the cell's screen position, e.g. enemyXcoord[x]=100
            // gives x from 100 to 150; x and y must index both arrays.
            bunnyBox = new BoundingBox(new Vector3(enemyXcoord[x],enemyYcoord[y],0), new Vector3(enemyXcoord[x]+50,enemyYcoord[y]+50,0));
            // A type other than these three leaves bunnyType null, but the first Draw assigns one
            // while bunnyHit is still 0.
            switch (type)
            { 
                case "bad":
                    bunnyType = content.Load<Texture2D>("bunny1");
                    break ;
                case "good":
                    bunnyType = content.Load<Texture2D>("bunny0");
                    break;
                case "strong":
                    bunnyType = content.Load<Texture2D>("bunny2");
                    break;
            
            }
        }

        public void Draw(SpriteBatch sprites, int[] enemyXcoord, int[] enemyYcoord)
        {
            // This choice replaces whatever texture the constructor picked from type.
            if(bunnyHit == 0)
                bunnyType = content.Load<Texture2D>("bunny1");

            if (bunnyHit == 1)
                bunnyType = content.Load<Texture2D>("bunny0");

            if (bunnyHit == 2)
                bunnyType = content.Load<Texture2D>("bunny2");

            // bunnyBox is not recomputed here, so it keeps the cell given to the constructor even
            // if bunnyX or bunnyY change.
            sprites.Draw(bunnyType, new Rectangle(enemyXcoord[bunnyX],enemyYcoord[bunnyY], 50,50), Color.White);

        }   
    }
}
