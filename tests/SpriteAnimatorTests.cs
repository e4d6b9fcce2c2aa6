using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

// Each test opens its own window and graphics device: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace sprite_Animator_Engine.Tests
{
    public class SpriteAnimatorTests
    {
        // The frames of the sheet the SpriteManager tests make, one pixel each, 4 columns by 2 rows, numbered row by row.
        static readonly Color[] Frames = { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.Cyan, Color.Magenta, Color.White, Color.Gray };

        [Fact]
        public void HelpIsPrintedWhenAnArgumentIsMissing()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "sprite-Animator-Engine.dll -rx:800 -ry:600 -f:sheet.png -tx:4 -ty:2 -s:0");
            start.WorkingDirectory = AppContext.BaseDirectory;
            start.RedirectStandardOutput = true;
            using (Process program = Process.Start(start))
            {
                string output = program.StandardOutput.ReadToEnd();
                program.WaitForExit();
                Assert.Contains("Parameters:", output);
                Assert.Equal(0, program.ExitCode);
            }
        }

        [Fact]
        public void PlaysASheetGivenByFileNameFromAnotherFolder()
        {
            string workingDirectory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateTempSubdirectory().FullName;
            try
            {
                // As Program makes it; the sheet and the font load and the first frame draws.
                using (Game1 game = new Game1(800, 600, "sheet.png", 4, 2, 25, false))
                {
                    game.RunOneFrame();
                }

                // A read-only sheet in the working directory plays too. Root writes to read-only files
                // all the same; the immutable flag stops it.
                File.Copy(Path.Combine(AppContext.BaseDirectory, "sheet.png"), "sheet.png");
                File.SetUnixFileMode("sheet.png", UnixFileMode.UserRead);
                Process.Start("chattr", "+i sheet.png").WaitForExit();
                try
                {
                    using (Game1 game = new Game1(800, 600, "sheet.png", 4, 2, 25, false))
                    {
                        game.RunOneFrame();
                    }
                }
                finally
                {
                    Process.Start("chattr", "-i sheet.png").WaitForExit();
                }
            }
            finally
            {
                Environment.CurrentDirectory = workingDirectory;
            }
        }

        [Fact]
        public void FramesComeInRowOrderAndLoopOnlyWhenLooping()
        {
            WithSheet((device, sheet) =>
            {
                SpriteManager sprite = new SpriteManager(sheet, 4, 2, 0.1f, false);
                Assert.Equal(Frames[0], DrawnFrame(device, sprite));
                sprite.Update(Elapsed(0.05));
                Assert.Equal(Frames[0], DrawnFrame(device, sprite));
                for (int i = 1; i < Frames.Length; i++)
                {
                    sprite.Update(Elapsed(0.1));
                    Assert.Equal(Frames[i], DrawnFrame(device, sprite));
                }

                sprite.Update(Elapsed(0.1));
                Assert.Equal(Frames[7], DrawnFrame(device, sprite));

                sprite.IsLooping = true;
                sprite.Update(Elapsed(0.1));
                Assert.Equal(Frames[0], DrawnFrame(device, sprite));
            });
        }

        [Fact]
        public void VerticalSheetFramesComeInColumnOrder()
        {
            WithSheet((device, sheet) =>
            {
                SpriteManager sprite = new SpriteManager(sheet, 4, 2, 0.1f, true);
                foreach (int frame in new[] { 0, 4, 1, 5, 2, 6, 3, 7 })
                {
                    Assert.Equal(Frames[frame], DrawnFrame(device, sprite));
                    // The frame changes once more than the interval has passed.
                    sprite.Update(Elapsed(0.11));
                }
            });
        }

        static GameTime Elapsed(double seconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        // Runs a game for one frame to get a graphics device, and makes the sheet's texture on it.
        static void WithSheet(Action<GraphicsDevice, Texture2D> test)
        {
            using (Game1 game = new Game1(800, 600, "sheet.png", 4, 2, 25, false))
            {
                game.RunOneFrame();
                using (Texture2D sheet = new Texture2D(game.GraphicsDevice, 4, 2))
                {
                    sheet.SetData(Frames);
                    test(game.GraphicsDevice, sheet);
                }
            }
        }

        // Draws the sprite into a one-pixel target and reads back its colour.
        static Color DrawnFrame(GraphicsDevice device, SpriteManager sprite)
        {
            using (RenderTarget2D target = new RenderTarget2D(device, 1, 1))
            using (SpriteBatch spriteBatch = new SpriteBatch(device))
            {
                device.SetRenderTarget(target);
                device.Clear(Color.Black);
                spriteBatch.Begin(samplerState: SamplerState.PointClamp);
                sprite.Draw(spriteBatch);
                spriteBatch.End();
                device.SetRenderTarget(null);
                Color[] pixel = new Color[1];
                target.GetData(pixel);
                return pixel[0];
            }
        }
    }
}
