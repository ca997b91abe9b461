using System;

namespace Player
{
    public static class Program
    {
        /// <summary>
        /// Loads lab N, prints its screen, then runs one command a line from standard input.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 1 || !int.TryParse(args[0], out int lab) || lab < 1 || lab > 12)
            {
                Console.Error.WriteLine("usage: dotnet run --project player -- N   (N is the lab, 1 to 12)");
                return 2;
            }
            Lab.Load(lab);
            Console.WriteLine(Lab.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
                if (line.Trim().Length > 0)
                {
                    Console.WriteLine("> " + line.Trim());
                    Console.WriteLine(Lab.Run(line.Trim()));
                }
            return 0;
        }
    }
}
