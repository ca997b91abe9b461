using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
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
        /// The points of a line renderer or the position of a body, from the screen.
        /// </summary>
        public static Vector3[] Points(string screen, string name) =>
            Regex.Matches(Line(screen, name), @"\(([-\d.]+), ([-\d.]+), ([-\d.]+)\)")
                .Select(m => new Vector3(float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value), float.Parse(m.Groups[3].Value))).ToArray();

        /// <summary>
        /// The angle in degrees of the segment from point i to point i + 1.
        /// </summary>
        public static float Slope(Vector3[] points, int i) =>
            Mathf.Rad2Deg * (float)System.Math.Atan2(points[i + 1].y - points[i].y, points[i + 1].x - points[i].x);

        /// <summary>
        /// The value of the screen's line for a name, or null when there is none.
        /// </summary>
        public static string Line(string screen, string name) =>
            screen.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2).Trim()).FirstOrDefault();
    }
}
