using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace sprite_Animator_Engine
{
    /// <summary>
    /// Cuts a texture into an equal grid of frames and advances through them by elapsed time.
    /// </summary>
    public class SpriteManager
    {
        protected Texture2D Texture;

        public Vector2 Position = Vector2.Zero;

        public Vector2 Origin;

        public float Rotation;

        public float Scale = 1f;

        public Color Color = Color.White;

        public SpriteEffects SpriteEffect;

        protected Rectangle[] Rectangles;

        protected int FrameIndex;

        public float interval;

        public bool IsLooping;

        private float timeElapsed;

        public int SpriteWidth;
        public int SpriteHeight;

        public SpriteManager(Texture2D Texture, int columns, int rows, float interval, bool vertical)
        {
            this.Texture = Texture;
            this.interval = interval;

            int SheetSpriteCount = columns * rows;
            Rectangles = new Rectangle[SheetSpriteCount];

            // Integer division drops the remainder. A 1000 px sheet with 3 columns gives 333 px
            // frames, and the last pixel column is never shown.
            SpriteWidth = Texture.Width / columns;
            SpriteHeight = Texture.Height / rows;

            // Calculate sprite sheet dimensions
            for (int i = 0; i < SheetSpriteCount; i++)
            {
                if (vertical)
                {
                    // Frames are numbered column by column. With 2 rows, i = 1 is column 0, row 1.
                    Rectangles[i] = new Rectangle(SpriteWidth * (i / rows), SpriteHeight * (i % rows), SpriteWidth, SpriteHeight);
                }
                else
                {
                    // Frames are numbered row by row. With 4 columns, i = 5 is column 1, row 1.
                    Rectangles[i] = new Rectangle(SpriteWidth * (i % columns), SpriteHeight * (i / columns), SpriteWidth, SpriteHeight);
                }
            }
        }

        public void Update(GameTime gameTime)
        {
            timeElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // A negative speed gives a negative interval, which subtracting would never use up.
            while (interval > 0 && timeElapsed > interval)
            {
                // Subtracting the interval instead of resetting to zero carries leftover time into
                // the next frame. A speed above the update rate advances several frames per update.
                timeElapsed -= interval;

                if (FrameIndex < Rectangles.Length-1)
                {
                    FrameIndex++;
                }
                else
                {
                    // Without looping, the index stays on the last frame until looping is
                    // re-enabled.
                    if (IsLooping) FrameIndex = 0;                    
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Origin defaults to zero, so rotation and scale pivot on the frame's top-left corner.
            spriteBatch.Draw(Texture, Position, Rectangles[FrameIndex], Color, Rotation, Origin, Scale, SpriteEffect, 0f);

            
        }       
    }
}
