using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Does the host's part: loads a lab's scene, plays frames and passes typed input to the
    /// handlers that the scene's UI would call.
    /// </summary>
    public static class Lab
    {
        public const int FramesPerSecond = 50;
        private const float FrameTime = 1f / FramesPerSecond;

        private static int lab;

        public static void Load(int number)
        {
            Scenes.Register();
            lab = number;
            Engine.Load(number);
            // One frame after loading, as after a reload in Run, so the first screen shows the
            // scene after its first frame.
            Engine.Frame(FrameTime);
        }

        /// <summary>
        /// Runs one command, `wait S` or `Name [argument]`, and returns the screen or an error line.
        /// </summary>
        public static string Run(string line)
        {
            // At most two parts, so a text argument keeps its spaces.
            string[] words = line.Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : "";
            // Numbers take a comma or a point, whatever the system locale, as the labs' fields do.
            string number = argument.Replace(',', '.');
            if (words[0] == "wait")
            {
                if (!float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    return "error: wait takes seconds";
                // Whole frames only: wait 1.5 plays 75 frames, wait 0.001 rounds to none, and a
                // negative time plays none.
                for (int i = 0; i < Math.Round(seconds * FramesPerSecond); i++)
                    Engine.Frame(FrameTime);
                return Screen();
            }
            MonoBehaviour target = null;
            MethodInfo method = null;
            // The input class is tried before the lab's own, so a public method both have runs on
            // the input.
            foreach (string type in new[] { "Input" + lab, "Labrab" + lab })
            {
                target = Engine.Behaviours().FirstOrDefault(b => b.GetType().Name == type);
                method = target?.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance);
                if (method != null)
                    break;
            }
            if (method == null)
                return "error: no command " + words[0];
            ParameterInfo[] parameters = method.GetParameters();
            object[] values;
            try
            {
                // Text parameters get the argument as typed. Every other parameter gets the same
                // converted argument, and an empty or unparsable one throws here.
                values = parameters.Select(p => p.ParameterType == typeof(string) ? argument : Convert.ChangeType(number, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            }
            catch (Exception)
            {
                return $"error: {words[0]} takes {string.Join(", ", parameters.Select(p => p.ParameterType.Name))}";
            }
            int loads = Engine.Loads;
            try
            {
                method.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                // A handler that throws leaves its message in the log instead of ending the run.
                Engine.Log.Add($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
            // A scene loaded afresh is shown after its first frame.
            if (Engine.Loads != loads)
                Engine.Frame(FrameTime);
            return Screen();
        }

        /// <summary>
        /// Active labels, the start button, locked fields, line points, moved bodies and the log.
        /// </summary>
        public static string Screen()
        {
            StringBuilder screen = new();
            List<GameObject> active = Engine.Objects.Where(go => go.activeInHierarchy).ToList();
            foreach (GameObject go in active)
                if (go.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI label)
                    screen.AppendLine($"{go.name}: {label.text}");
            if (active.Select(go => go.GetComponent<UnityEngine.UI.Image>()).FirstOrDefault(i => i != null && i.GetComponent<ButtonChange>() != null) is UnityEngine.UI.Image button)
                screen.AppendLine($"button: {button.sprite?.name}");
            string[] locked = active.Where(go => go.GetComponent<TMP_InputField>() is TMP_InputField f && !f.interactable).Select(go => go.name).ToArray();
            if (locked.Length > 0)
                screen.AppendLine("locked: " + string.Join(", ", locked));
            foreach (GameObject go in active)
                if (go.GetComponent<LineRenderer>() is LineRenderer line)
                    screen.AppendLine($"line {go.name}: " + string.Join(" ", Enumerable.Range(0, line.positionCount).Select(i => $"{line.GetPosition(i):0.00}")));
            foreach (GameObject go in active)
                if (go.GetComponent<Shown>() != null)
                {
                    float angle = go.transform.eulerAngles.z;
                    // Read as -180 to 180: 350 becomes -10.
                    angle = angle > 180 ? angle - 360 : angle;
                    Material material = go.GetComponent<MeshRenderer>()?.material;
                    Vector3 scale = go.transform.localScale;
                    // Near-zero angles and unit scale are left out, so a body at rest prints just
                    // its position.
                    screen.AppendLine($"{go.name}: {go.transform.position:0.00}" + (Math.Abs(angle) > 0.005f ? $" angle {angle:0.00}" : "")
                        + (scale != Vector3.one ? $" scale {scale:0.00}" : "") + (material != null ? $" {material.name}" : ""));
                }
            int trail = active.Count(go => go.GetComponent<Shadow>() != null);
            if (trail > 0)
                screen.AppendLine($"trail: {trail} copies");
            // Repeated messages print once with a count, as "(x3)", in order of first appearance.
            foreach (IGrouping<string, string> log in Engine.Log.GroupBy(l => l))
                screen.AppendLine("log: " + log.Key + (log.Count() > 1 ? $" (x{log.Count()})" : ""));
            // Each message is printed on one screen only.
            Engine.Log.Clear();
            return screen.ToString().TrimEnd();
        }
    }

    /// <summary>
    /// Marks a body whose position the screen shows.
    /// </summary>
    public class Shown : MonoBehaviour
    {
    }
}
