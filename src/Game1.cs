using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace sprite_Animator_Engine
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        Texture2D spriteSheet;
        SpriteManager sprite;
        SpriteFont Arial8;
        KeyboardState ks;
        KeyboardState lks;
        Vector2 resolution;
        Vector2 tableSize;
        string path;
        float interval;
        bool vertical;

        public Game1(int Xres, int Yres, string path, int Xtab, int Ytab, int speed, bool vert)
        {
            graphics = new GraphicsDeviceManager(this);
            resolution = new Vector2(Xres, Yres);
            graphics.PreferredBackBufferWidth = Xres;
            graphics.PreferredBackBufferHeight = Yres;
            graphics.IsFullScreen = true;
            Content.RootDirectory = "Content";
            IsMouseVisible = false;           
            // Frame duration in seconds. For example, speed 25 gives 0.04 s per frame. Main never
            // starts the game when speed is 0, so this division always has a non-zero speed when
            // called from there.
            interval = 1f/speed;
            vertical = vert;
            tableSize = new Vector2(Xtab, Ytab);
            // A path that does not exist relative to the working directory is retried next to the
            // executable. This is what lets a bare file name work when the tool is launched from
            // elsewhere.
            if (!File.Exists(path))
            {
                path = Path.Combine(AppContext.BaseDirectory, path);
            }
            this.path = path;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                spriteSheet = Texture2D.FromStream(graphics.GraphicsDevice, fileStream);
            }
            sprite = new SpriteManager(spriteSheet, (int)tableSize.X, (int)tableSize.Y, interval, vertical);

            // This centres the scaled frame on screen. For example, at 1920 wide with a 160 px
            // frame at scale 1, X = 960 - 80 = 880.
            sprite.Position = new Vector2(resolution.X / 2 - sprite.SpriteWidth * sprite.Scale / 2, resolution.Y / 2 - sprite.SpriteHeight * sprite.Scale / 2);
            sprite.IsLooping = true;

            Arial8 = Content.Load<SpriteFont>(@"fonts\Arial8");
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Get datas from keyboard
            if (ks.IsKeyUp(Keys.Escape) && lks.IsKeyDown(Keys.Escape))
            {
                // This tests the states saved on the previous update, before they are refreshed
                // below. Exit therefore fires on the update after Escape is released, not while it
                // is held.
                this.Exit();
            }

            // Keeping the previous state allows edge detection. A key counts only when it was down
            // last update and is up now.
            lks = ks;
            ks = Keyboard.GetState();

            // Enable/Disable animation
            if (ks.IsKeyUp(Keys.Space) && lks.IsKeyDown(Keys.Space))
            {
                // This toggles on release, so one press flips looping exactly once. When the last
                // frame was reached with looping off, turning it back on restarts from frame 0.
                sprite.IsLooping = !sprite.IsLooping;
            }

            // Scale sprite
            if (ks.IsKeyDown(Keys.R))
            {
                // A held key changes the scale on every update, so the zoom speed follows the
                // update rate. At 60 updates per second that is +3.0 per second.
                sprite.Scale += 0.05f;
                // The position is recomputed because the sprite scales about its top-left corner.
                // Without this, zooming would drift away from the centre.
                sprite.Position = new Vector2(resolution.X / 2 - sprite.SpriteWidth * sprite.Scale / 2, resolution.Y / 2 - sprite.SpriteHeight * sprite.Scale / 2);
            }

            // The scale stops above zero, where the sprite would vanish and then draw mirrored.
            if (ks.IsKeyDown(Keys.F) && sprite.Scale > 0.1f)
            {                
                sprite.Scale -= 0.05f;
                sprite.Position = new Vector2(resolution.X / 2 - sprite.SpriteWidth * sprite.Scale / 2, resolution.Y / 2 - sprite.SpriteHeight * sprite.Scale / 2);
            }

            sprite.Update(gameTime);

            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);          

            // The sprite is drawn before the text inside the same batch, so the text stays on top.
            spriteBatch.Begin(); // Start all Draw order

            sprite.Draw(spriteBatch);

            // Draw TExt
            DrawInformations();
            
            spriteBatch.End(); // End Draw order

            base.Draw(gameTime);
        }

        /// <summary>
        /// Draw texts
        /// </summary>
        private void DrawInformations()
        {
            spriteBatch.DrawString(Arial8, "File: " + path, Vector2.Zero, Color.LightGray);
            // The displayed speed is derived back from the interval. 1 / 0.04 gives 25, and the
            // int cast truncates any fraction.
            spriteBatch.DrawString(Arial8, "Speed : " + ((int)(1 / sprite.interval)).ToString(), new Vector2(0, Arial8.MeasureString("A").Y), Color.LightGray);
            spriteBatch.DrawString(Arial8, "Scale : " + sprite.Scale.ToString(), new Vector2(0, Arial8.MeasureString("A").Y * 2), Color.LightGray);
            spriteBatch.DrawString(Arial8, "Press 'R' for zoom in and 'F' to zoom out.", new Vector2(0, Arial8.MeasureString("A").Y * 3), Color.LightGray);
            spriteBatch.DrawString(Arial8, "Press 'Space' to start/stop animation cycle, 'ESC' to exit.", new Vector2(0, Arial8.MeasureString("A").Y * 4), Color.LightGray);
        }
    }
}
