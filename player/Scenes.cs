using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Builds each lab's objects in code, in place of Unity's scenes: only those the scripts use or
    /// look up, placed so that the lab can be played. Build index N is lab N.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            // The array's order is the lab number: builders[0] becomes scene 1, so no builder is
            // set for index 0.
            System.Action[] builders = { Lab1, Lab2, Lab3, Lab4, Lab5, Lab6, Lab7, Lab8, Lab9, Lab10, Lab11, Lab12 };
            for (int i = 0; i < builders.Length; i++)
                Engine.Scenes[i + 1] = builders[i];
        }

        private static void Lab1()
        {
            Camera(true);
            GameObject body = Body("Body", Vector3.zero, Vector3.one);
            body.tag = "Object";
            body.AddComponent<Collider>();
            Labrab1 lab = body.AddComponent<Labrab1>();
            // Edge triggers in world units (the layer is scaled by 2, their holder by 1/2), further apart
            // than the layer's shift.
            Transform edges = Obj("Edges", new(0, 0, 5), new(0.5f, 0.5f, 0.5f), Layer()).transform;
            Edge(edges, "Right edge", new(8, 0, 0), new(0.2f, 20, 20)).vertical = true;
            Edge(edges, "Left edge", new(-8, 0, 0), new(0.2f, 20, 20)).vertical = true;
            Edge(edges, "Top edge", new(0, 5, 0), new(20, 0.2f, 20)).horizontal = true;
            Edge(edges, "Bottom edge", new(0, -5, 0), new(20, 0.2f, 20)).horizontal = true;
            Edge(edges, "Far edge", new(0, 0, 4), new(20, 20, 0.2f)).depth = true;
            GameObject ui = Canvas();
            Labels(ui.AddComponent<Output1>());
            ui.AddComponent<Input1>().lr1 = lab;
        }

        private static void Lab2()
        {
            Camera(true);
            Labrab2 lab = Body("Body", Vector3.zero, Vector3.one).AddComponent<Labrab2>();
            lab.center = Obj("Center", Vector3.zero).transform;
            Layer();
            GameObject ui = Canvas();
            Labels(ui.AddComponent<Output2>());
            ui.AddComponent<Input2>().lr2 = lab;
        }

        private static void Lab3()
        {
            Camera(true);
            Labrab3 lab = Body("Body", Vector3.zero, Vector3.one).AddComponent<Labrab3>();
            Layer();
            GameObject ui = Canvas();
            Labels(ui.AddComponent<Output3>());
            ui.AddComponent<Input3>().lr3 = lab;
        }

        private static void Lab4()
        {
            Camera(true);
            Labrab4 lab = Body("Body", Vector3.zero, Vector3.one).AddComponent<Labrab4>();
            Layer();
            GameObject ui = Canvas();
            Labels(ui.AddComponent<Output4>());
            ui.AddComponent<Input4>().lr4 = lab;
        }

        private static void Lab5()
        {
            Camera(true);
            GameObject body = Body("Body", Vector3.zero, Vector3.one);
            // Made before the arrow so that the arrow is the body's second child.
            Obj("Ball", Vector3.zero, null, body.transform);
            // The second child is the arrow that shows the angle.
            Obj("Arrow", Vector3.zero, new(2, 0.1f, 0.1f), body.transform).AddComponent<Shown>();
            Labrab5 lab = body.AddComponent<Labrab5>();
            lab.warning = Warning("Тело не вернётся на землю: ускорение не направлено вниз");
            Layer();
            GameObject ui = Canvas();
            Labels(ui.AddComponent<Output5>());
            Input5 input = ui.AddComponent<Input5>();
            input.lr5 = lab;
            Labels(input);
        }

        private static void Lab6()
        {
            Camera(true);
            GameObject cube1 = Body("Cube 1", new(-10, 0, 0), Vector3.one);
            GameObject cube2 = Body("Cube 2", new(5, 0, 0), Vector3.one);
            Labrab6 lab = cube1.AddComponent<Labrab6>();
            lab.obj1 = cube1.AddComponent<Rigidbody>();
            lab.obj2 = cube2.AddComponent<Rigidbody>();
            cube1.AddComponent<Collider>();
            cube2.AddComponent<Collider>();
            lab.m1 = lab.m2 = 1;
            lab.warning = Warning("Кубик 1 не приближается к кубику 2");
            GameObject ui = Canvas();
            Labels(ui.AddComponent<Output6>());
            ui.AddComponent<Input6>().lr6 = lab;
        }

        private static void Lab7()
        {
            Camera(true);
            GameObject ball = Body("Ball", new(-10, 0, 0), new(0.5f, 0.5f, 0.5f));
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<LineRenderer>();
            ball.AddComponent<Collider>();
            Labrab7 lab = ball.AddComponent<Labrab7>();
            // At the ball's world position, so its local offset is zero. Under the half-size ball
            // this scale makes the arrow 2 units long in the world.
            lab.arrow = Obj("Arrow", new(-10, 0, 0), new(4, 0.2f, 0.2f), ball.transform).transform;
            lab.lrMaterial = new Material { name = "path" };
            lab.obstacles = new List<Obstacle>
            {
                Obstacle("Obstacle 1", new(0, -4, 0), new(1, 3, 1)),
                Obstacle("Obstacle 2", new(0, 6, 0), new(1, 2, 1)),
                Obstacle("Obstacle 3", new(4, -1, 0), new(1, 2, 1))
            };
            Obj("Target", new(8, 6, 0), new(1, 2, 1)).AddComponent<Collider>().tag = "Target";
            lab.targetText = Warning("Цель достигнута", "targetText");
            GameObject ui = Canvas();
            Labels(ui.AddComponent<Output7>());
            ui.AddComponent<Input7>().lr7 = lab;
        }

        private static void Lab8()
        {
            Camera(true);
            Transform start1 = Obj("Start 1", new(-3, 0, 0)).transform;
            Transform start2 = Obj("Start 2", new(4, 3, 0)).transform;
            GameObject block = Body("Block", start1.position, Vector3.one);
            block.AddComponent<Rigidbody>();
            GameObject hanging = Body("Hanging body", new(4, 0, 0), new(0.8f, 0.8f, 0.8f));
            // The rope's holder stands 3 units straight above the hanging body.
            GameObject pulley = Obj("Pulley", start2.position);
            pulley.AddComponent<LineRenderer>();
            String rope = pulley.AddComponent<String>();
            rope.obj1 = block.transform;
            rope.obj2 = hanging.transform;
            Labrab8 lab = block.AddComponent<Labrab8>();
            lab.obj2 = hanging.AddComponent<Rigidbody>();
            lab.startPos1 = start1;
            lab.startPos2 = start2;
            // Its top at y = -0.5 meets the bottom of the block, which has scale 1 and sits at y =
            // 0, so the block starts resting on it.
            lab.ground = Obj("Ground", new(0, -0.6f, 0), new(20, 0.2f, 2)).transform;
            lab.blockSystem = pulley;
            GameObject ui = Canvas();
            Labels(ui.AddComponent<Output8>());
            Input8 input = ui.AddComponent<Input8>();
            input.lr8 = lab;
            // Must run before the next line, which uses the input fields this makes.
            Labels(input);
            // The growth fields wait for a mass or a force to grow from.
            input.inputA.interactable = input.inputMx.interactable = false;
        }

        private static void Lab9()
        {
            // Labs 9 and 10 build no camera and no start button, so their screens have no button
            // line.
            GameObject emitter = Obj("Emitter", new(-8, 0, 0));
            emitter.AddComponent<LineRenderer>();
            Labrab9 lab = emitter.AddComponent<Labrab9>();
            // The prefab is kept out of the ray's plane.
            lab.materialPrefab = Optic("Layer prefab", new(0, 0, 50), new(1, 20, 1), 1);
            lab.materialPrefab.AddComponent<MeshRenderer>();
            lab.lense = Obj("Lense", new(4, 0, 0));
            // Parented after building. Setting the parent keeps its world place, so it stays at
            // the lens.
            Optic("Lense body", new(4, 0, 0), new(1, 4, 1), 1).transform.parent = lab.lense.transform;
            lab.air = Optic("Air", new(-4.5f, 0, 0), new(1, 20, 1), 1).transform;
            lab.colors = new List<Material> { new() { name = "blue" }, new() { name = "green" }, new() { name = "yellow" } };
            lab.thickness = 1;
            lab.refractiveIndex = 1;
            GameObject ui = Canvas();
            Input9 input = ui.AddComponent<Input9>();
            input.lr9 = lab;
            // Made by hand so it carries its starting text and the name lenseButton.
            input.lenseButtonText = Label("lenseButton", "Показать линзу", ui.transform);
        }

        private static void Lab10()
        {
            GameObject emitter = Obj("Emitter", new(-8, 0, 0));
            emitter.AddComponent<LineRenderer>();
            Labrab10 lab = emitter.AddComponent<Labrab10>();
            // A periscope: the first mirror sends the ray up, the second to the target.
            foreach (Vector3 at in new Vector3[] { new(0, 0, 0), new(0, 6, 0) })
            {
                GameObject mirror = Obj("Mirror", at, new(0.2f, 3, 1));
                mirror.transform.eulerAngles = new(0, 0, -45);
                mirror.AddComponent<Collider>().tag = "Mirror";
            }
            Optic("Glass", new(-3, -3, 0), new(2, 2, 1), 1.5f);
            // Level with the second mirror at y = 6, 6 units to its right.
            Obj("Target", new(6, 6, 0), new(1, 2, 1)).AddComponent<Collider>().tag = "Target";
            lab.targetText = Warning("Цель достигнута", "targetText");
            Canvas().AddComponent<Input10>().lr10 = lab;
        }

        private static void Lab11()
        {
            Camera(true);
            Labrab11 lab = Obj("Gears", Vector3.zero).AddComponent<Labrab11>();
            lab.task1 = Obj("Task 1", Vector3.zero);
            lab.task2 = Obj("Task 2", Vector3.zero);
            lab.smallGear = Body("Small gear", new(-2, 0, 0), new(2, 2, 0.5f), lab.task1.transform).transform;
            lab.largeGear = Body("Large gear", new(3, 0, 0), new(4, 4, 0.5f), lab.task1.transform).transform;
            // A chain with equal modules d / Z; the third gear shares the second one's shaft.
            lab.gears = new List<Labrab11.Gear>
            {
                Gear(lab, "Gear 1", new(-4, 0, 0), 20, 1, false),
                Gear(lab, "Gear 2", new(-2.5f, 0, 0), 40, 2, false),
                Gear(lab, "Gear 3", new(-2.5f, 0, -1), 20, 1, true),
                Gear(lab, "Gear 4", new(-0.5f, 0, -1), 60, 3, false)
            };
            // Task 1's pair shares a module too: 40 / 20 = 80 / 40 = 2.
            lab.Z1 = 20;
            lab.Z2 = 40;
            lab.d1 = 40;
            lab.d2 = 80;
            lab.warning = Warning("Модули шестерён не равны");
            GameObject ui = Canvas();
            lab.task1UI = Obj("Task 1 UI", Vector3.zero, null, ui.transform);
            lab.task2UI = Obj("Task 2 UI", Vector3.zero, null, ui.transform);
            Output11 output = ui.AddComponent<Output11>();
            Labels(output, lab.task1UI.transform);
            // speed2 goes with task 2's UI, so it hides and shows with that task.
            output.speed2.transform.parent = lab.task2UI.transform;
            Input11 input = ui.AddComponent<Input11>();
            input.lr11 = lab;
            Labels(input, lab.task1UI.transform);
            // Task 2 starts hidden, which keeps its bodies and labels off the screen and out of
            // Find until the lab shows them.
            lab.task2.SetActive(false);
            lab.task2UI.SetActive(false);
        }

        private static void Lab12()
        {
            Camera(true);
            Labrab12 lab = Obj("Press", Vector3.zero).AddComponent<Labrab12>();
            lab.task1 = Obj("Task 1", Vector3.zero);
            lab.task2 = Obj("Task 2", Vector3.zero);
            GameObject large = Body("Large piston", new(3, 0, 0), new(2, 0.3f, 2), lab.task1.transform);
            lab.smallPiston = Body("Small piston", new(-3, 0, 0), new(1, 0.3f, 1), lab.task1.transform).AddComponent<Rigidbody>();
            lab.largePiston = large.AddComponent<Rigidbody>();
            // The load rides on the large piston.
            lab.obj1 = Body("Load", new(3, 1, 0), Vector3.one, large.transform).AddComponent<Rigidbody>();
            lab.obj1.isKinematic = true;
            // The water's surface is at y = 2.
            Obj("Water", Vector3.zero, new(40, 4, 2), lab.task2.transform);
            // A cube of scale 1 centred 0.5 above the surface, so its bottom starts at y = 2.
            lab.obj23 = Body("Floating body", new(0, 2.5f, 0), Vector3.one, lab.task2.transform).AddComponent<Rigidbody>();
            Layer();
            GameObject ui = Canvas();
            lab.task1UI = Obj("Task 1 UI", Vector3.zero, null, ui.transform);
            lab.task2UI = Obj("Task 2 UI", Vector3.zero, null, ui.transform);
            // Its labels go under task 2's UI, so they show only while that part is active.
            Labels(ui.AddComponent<Output12>(), lab.task2UI.transform);
            ui.AddComponent<Input12>().lr12 = lab;
        }

        /// <summary>
        /// The parent is set first, so the position given is a world position, while the scale
        /// stays local. A child of scale 1 under a parent scaled 0.5 is 0.5 wide in the world.
        /// </summary>
        private static GameObject Obj(string name, Vector3 position, Vector3? scale = null, Transform parent = null)
        {
            GameObject go = new(name);
            go.transform.parent = parent;
            go.transform.position = position;
            go.transform.localScale = scale ?? Vector3.one;
            return go;
        }

        /// <summary>
        /// A body that the lab moves; the screen shows where it is.
        /// </summary>
        private static GameObject Body(string name, Vector3 position, Vector3 scale, Transform parent = null)
        {
            GameObject body = Obj(name, position, scale, parent);
            body.AddComponent<MeshFilter>().mesh = new Mesh { name = "Cube" };
            body.AddComponent<MeshRenderer>();
            body.AddComponent<Shown>();
            return body;
        }

        /// <summary>
        /// The camera and, where the lab has one, the start button with its play and pause sprites.
        /// </summary>
        private static void Camera(bool button)
        {
            // Marked Shown so the screen prints the camera's position too.
            GameObject camera = Obj("Main Camera", new(0, 0, -10));
            camera.tag = "MainCamera";
            camera.AddComponent<UnityEngine.Camera>();
            camera.AddComponent<Shown>();
            if (!button)
                return;
            GameObject start = Obj("Start button", Vector3.zero);
            ButtonChange change = start.AddComponent<ButtonChange>();
            change.image = start.AddComponent<Image>();
            // The button starts on the play sprite, so a fresh screen reads "button: play".
            change.play = change.image.sprite = new Sprite { name = "play" };
            change.pause = new Sprite { name = "pause" };
        }

        /// <summary>
        /// Scaled by 2 and marked Shown so the screen prints where it is. Lab 1 hangs its edges
        /// under it.
        /// </summary>
        private static Transform Layer()
        {
            GameObject layer = Obj("Layer", new(0, 0, 5), new(2, 2, 2));
            layer.AddComponent<Shown>();
            return layer.transform;
        }

        private static GameObject Canvas() => Obj("Canvas", Vector3.zero);

        private static BGMoveColliders Edge(Transform edges, string name, Vector3 position, Vector3 scale)
        {
            GameObject edge = Obj(name, position, scale, edges);
            edge.AddComponent<Collider>().isTrigger = true;
            BGMoveColliders move = edge.AddComponent<BGMoveColliders>();
            // Left and bottom edges are negative. The far edge, at z = 4, is not.
            move.negative = position.x < 0 || position.y < 0;
            return move;
        }

        private static GameObject Optic(string name, Vector3 position, Vector3 scale, float index)
        {
            GameObject box = Obj(name, position, scale);
            box.AddComponent<Collider>();
            box.AddComponent<OpticMaterial>().refractiveIndex = index;
            return box;
        }

        private static Obstacle Obstacle(string name, Vector3 position, Vector3 scale)
        {
            GameObject body = Body(name, position, scale);
            body.AddComponent<Rigidbody>();
            body.AddComponent<Collider>();
            Obstacle obstacle = body.AddComponent<Obstacle>();
            obstacle.materials = new List<Material> { new() { name = "plain" }, new() { name = "speed-gaining" }, new() { name = "movable" } };
            return obstacle;
        }

        private static Labrab11.Gear Gear(Labrab11 lab, string name, Vector3 position, int z, float d, bool sameAxis) => new()
        {
            gearObject = Body(name, position, new(d, d, 0.5f), lab.task2.transform).transform,
            Z = z,
            d = d,
            sameAxis = sameAxis
        };

        private static TextMeshProUGUI Label(string name, string text, Transform parent = null)
        {
            TextMeshProUGUI label = Obj(name, Vector3.zero, null, parent).AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        /// <summary>
        /// An object with a label, shown or hidden by the lab.
        /// </summary>
        private static GameObject Warning(string text, string name = "warning") => Label(name, text).gameObject;

        /// <summary>
        /// A label or an input field for each such public field of the component, named after it.
        /// </summary>
        private static void Labels(Component owner, Transform parent = null)
        {
            // Without a parent the objects go under the component's own object.
            parent ??= owner.transform;
            // Public fields only, and only of exactly these two types. Each object takes its
            // field's name, which is the name the screen uses.
            foreach (FieldInfo field in owner.GetType().GetFields())
                if (field.FieldType == typeof(TextMeshProUGUI))
                    field.SetValue(owner, Label(field.Name, "", parent));
                else if (field.FieldType == typeof(TMP_InputField))
                    field.SetValue(owner, Obj(field.Name, Vector3.zero, null, parent).AddComponent<TMP_InputField>());
        }
    }
}
