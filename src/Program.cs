using System;

namespace sprite_Animator_Engine
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        /// <param name="args">The arguments are -rx:xxx -ry:yyy -f:file -tx:xxx -ty:yyy -s:ss [-v]
        /// Help displayed if no argument given</param>
        static void Main(string[] args)
        {
            int resolutionX = 0, resolutionY = 0;
            string filename = null;
            int sheetX = 0, sheetY = 0;
            int speed = 0;
            bool vertical = false;

            // For each param, clean and check help
            foreach (string param in args)
            {
                if (param.StartsWith("-rx:"))
                {
                    if(!Int32.TryParse(param.Substring(4, param.Length - 4), out resolutionX))
                    {
                        resolutionX = 0;
                    }
                }
                if (param.StartsWith("-ry:"))
                {
                    if (!Int32.TryParse(param.Substring(4, param.Length - 4), out resolutionY))
                    {
                        resolutionY = 0;
                    }
                }
                if (param.StartsWith("-tx:"))
                {
                    if (!Int32.TryParse(param.Substring(4, param.Length - 4), out sheetX))
                    {
                        sheetX = 0;
                    }
                }
                if (param.StartsWith("-ty:"))
                {
                    if (!Int32.TryParse(param.Substring(4, param.Length - 4), out sheetY))
                    {
                        sheetY = 0;
                    }
                }
                if (param.StartsWith("-s:"))
                {
                    if (!Int32.TryParse(param.Substring(3, param.Length - 3), out speed))
                    {
                        speed = 0;
                    }
                }
                if (param.StartsWith("-f:"))
                {
                    filename = param.Substring(3, param.Length - 3);
                }
            }
            if(Array.IndexOf(args, "-v") > -1 || Array.IndexOf(args, "-V")> -1)
            {
                vertical = true;
            }
            if (Array.IndexOf(args, "-h") > -1 || Array.IndexOf(args, "-help") > -1 || Array.IndexOf(args, "/?") > -1 || Array.IndexOf(args, "-H") > -1 || args.Length == 0 || resolutionX == 0 || resolutionY == 0 || filename == null || sheetX == 0 || sheetY == 0 || speed == 0)
            {
                Console.WriteLine();
                Console.WriteLine("sprite-Animator-Engine");
                Console.WriteLine("Animation and testing tool for spritesheets");
                Console.WriteLine();
                Console.WriteLine("Parameters:");
                Console.WriteLine("sprite-Animator-Engine.exe -rx:xxx -ry:yyy -f:file -tx:xxx -ty:yyy -s:ss [-v]");
                Console.WriteLine();
                Console.WriteLine("    -help      Display this help.");
                Console.WriteLine("    -rx:xxx    X Screen Resolution in pixel (Ex: -rx:800, -rx:1920, ...)");
                Console.WriteLine("    -ry:yyy    Y Screen Resolution in pixel (Ex: -ry:600, -ry:1080, ...)");
                Console.WriteLine("    -f:file    Path to spriteSheet file (Ex: c:\\sprite.jpg, \"C:\\My Documents\\sprite.png\" or only filename if the file is in same folder as the binary file.");
                Console.WriteLine("    -tx:xxx    X Dimension of the spriteSheet table (Ex: -tx:16, -tx:4, ...)");
                Console.WriteLine("    -ty:yyy    Y Dimension of the spriteSheet table (Ex: -ty:16, -ty:4, ...)");
                Console.WriteLine("    -s:ss      Speed in frame per second (Ex: -s:25, -s:60, ...");
                Console.WriteLine("    -v         To read vertically instead of horizontally");
                Console.WriteLine();
                Console.WriteLine("Examples:");
                Console.WriteLine("    sprite-Animator-Engine.exe -rx:1920 -ry:1080 -f:\"c:\\my sprite.jpg\" -tx:12 -ty:1 -s:25");
                Console.WriteLine("    sprite-Animator-Engine.exe -rx:1360 -ry:768 -f:\"my sprite.jpg\" -tx:2 -ty:6 -s:60 -v");
                Environment.Exit(0);
            }
            else
            {
                using (Game1 game = new Game1(resolutionX, resolutionY, filename, sheetX, sheetY, speed, vertical))
                {
                    game.Run();
                }
            }

        }
    }
#endif
}
