using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Labs.Tests
{
    /// <summary>
    /// Runs the player's commands on a lab's scene and reads its screen.
    /// </summary>
    public static class Play
    {
        [ModuleInitializer]
        internal static void PinCulture()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Loads the lab, runs the commands and returns the last screen.
        /// </summary>
        public static string Lab(int lab, params string[] commands)
        {
            Player.Lab.Load(lab);
            return Do(commands);
        }

        public static string Do(params string[] commands)
        {
            string screen = Player.Lab.Screen();
            foreach (string command in commands)
                screen = Player.Lab.Run(command);
            return screen;
        }

        /// <summary>
        /// The value of the screen's line for a name, or null when there is none.
        /// </summary>
        public static string Line(string screen, string name) =>
            screen.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2).Trim()).FirstOrDefault();
    }
}
