/*
 * Checks labs 9 and 10 by reading the emitter's ray as a polyline from the screen and measuring
 * each segment's angle with Slope. A "wait 0.02" gives the scene a frame, so the ray reflects the
 * latest inputs.
 */
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static Labs.Tests.Play;

namespace Labs.Tests
{
    /// <summary>
    /// Labs 9 and 10: refraction through layers and a lens, mirrors and a target.
    /// </summary>
    public class OpticsTests
    {
        [Fact]
        public void RayBendsInsideTheLayerAndBackAfterIt()
        {
            // The four points are the emitter, the layer entry at x = −5, the exit at −3 and the
            // end. Inside the layer sinθ = sin30°/1.5 = 1/3, so θ ≈ 19.47°, and on leaving the ray
            // returns to 30°.
            Vector3[] ray = Points(Lab(9, "ThicknessInput 2", "RefractiveIndexInput 1.5", "AddMaterial", "AngleInput 30", "wait 0.1"), "line Emitter");
            Assert.Equal(4, ray.Length);
            Assert.Equal(-5, ray[1].x, 2);
            Assert.Equal(19.47f, Slope(ray, 1), 1);
            Assert.Equal(-3, ray[2].x, 2);
            Assert.Equal(30, Slope(ray, 2), 1);
            // A second layer sits edge to edge after the first.
            ray = Points(Do("ThicknessInput 1", "AddMaterial", "wait 0.02"), "line Emitter");
            Assert.Equal(new[] { -5f, -3f, -2f }, new[] { ray[1].x, ray[2].x, ray[3].x });
        }

        [Fact]
        public void LighterLayerAtASteepAngleReflectsTheRay()
        {
            // sin60°/0.5 ≈ 1.73 > 1, so the ray reflects and its next segment runs at 180° − 60° =
            // 120°. At 20°, sin20°/0.5 ≈ 0.68, the ray refracts and no log line appears.
            string screen = Lab(9, "RefractiveIndexInput 0.5", "AddMaterial", "AngleInput 60", "wait 0.02");
            Assert.Equal("Reflect", Line(screen, "log"));
            Vector3[] ray = Points(screen, "line Emitter");
            Assert.Equal(120, Slope(ray, 1), 1);
            Assert.Null(Line(Do("AngleInput 20", "wait 0.02"), "log"));
            // Reflected back into the denser layer, the ray leaves it by that layer's index.
            ray = Points(Lab(9, "AddMaterial", "RefractiveIndexInput 1.5", "AddMaterial", "RefractiveIndexInput 0.5", "AddMaterial", "AngleInput 60", "wait 0.02"), "line Emitter");
            Assert.Equal(120, Slope(ray, 4), 1);
        }

        [Fact]
        public void ThicknessFallsBackToOneAndTheSmallestIsATenth()
        {
            // An empty thickness gives 1 (−5 to −4), and 0.01 is raised to 0.1 (−4 to −3.9).
            Vector3[] ray = Points(Lab(9, "ThicknessInput", "AddMaterial", "ThicknessInput 0.01", "AddMaterial", "wait 0.02"), "line Emitter");
            Assert.Equal(new[] { -5f, -4f, -3.9f }, new[] { ray[1].x, ray[2].x, ray[3].x });
        }

        [Fact]
        public void LenseShowsWithItsButtonTextAndRestartClearsLayers()
        {
            // Toggling the lens on changes its button text. At 10° into an index of 1.5, sinθ =
            // sin10°/1.5 ≈ 0.116, so θ ≈ 6.6°.
            string screen = Lab(9, "HideLense", "SizeXInput 2", "LenseRefractiveIndexInput 1.5", "AngleInput 10", "wait 0.02");
            Assert.Equal("Скрыть линзу", Line(screen, "lenseButton"));
            Vector3[] ray = Points(screen, "line Emitter");
            // The lens, 2 wide about x = 4, is the only thing in the way.
            Assert.Equal(3, ray[1].x, 2);
            Assert.Equal(6.6f, Slope(ray, 1), 1);
            Assert.Equal("Показать линзу", Line(Do("HideLense"), "lenseButton"));
            // Restart removes the added layer, and the first segment runs level again.
            ray = Points(Do("AddMaterial", "Restart"), "line Emitter");
            Assert.Equal(-5, ray[1].x, 2);
            Assert.Equal(0, Slope(ray, 1), 2);
        }

        [Fact]
        public void MirrorsSendTheRayToTheTarget()
        {
            // Four points means two mirror hits. The ray turns straight up and then runs level to
            // the target.
            string screen = Lab(10, "AngleInput 0", "wait 0.02");
            Assert.Equal("Цель достигнута", Line(screen, "targetText"));
            Vector3[] ray = Points(screen, "line Emitter");
            Assert.Equal(4, ray.Length);
            Assert.Equal(90, Slope(ray, 1), 1);
            Assert.Equal(0, Slope(ray, 2), 1);
        }

        [Fact]
        public async Task ReflectionLimitStopsThePathAndTheTargetText()
        {
            // The limit caps the path at that many hits plus the start point. An unparsable entry,
            // or 0, lifts the cap, and the target line comes back.
            string screen = Lab(10, "MRInput 1", "wait 0.02");
            Assert.Equal(2, Points(screen, "line Emitter").Length);
            Assert.Null(Line(screen, "targetText"));
            Assert.Equal(3, Points(Do("MRInput 2", "wait 0.02"), "line Emitter").Length);
            Assert.NotNull(Line(Do("MRInput x", "wait 0.02"), "targetText"));
            Assert.NotNull(Line(Do("MRInput 1", "MRInput 0", "wait 0.02"), "targetText"));
            // Two facing mirrors and no limit: the path ends after 1000 hits.
            Lab(10, "AngleInput 180");
            foreach (float x in new[] { -10f, -6f })
            {
                GameObject mirror = new("Mirror");
                mirror.transform.position = new Vector3(x, 0, 0);
                mirror.transform.localScale = new Vector3(0.2f, 3, 1);
                mirror.AddComponent<Collider>().tag = "Mirror";
            }
            // The frame runs on another task so that a path that never ends fails the test after
            // 10 s instead of hanging it. The 1001 points are the start plus 1000 hits.
            Task<string> frame = Task.Run(() => Do("wait 0.02"));
            Assert.Same(frame, await Task.WhenAny(frame, Task.Delay(10000)));
            Assert.Equal(1001, Points(await frame, "line Emitter").Length);
        }

        [Fact]
        public void GlassRefractsAndRestartReloads()
        {
            // The −19.47° inside the glass matches sin30°/1.5 = 1/3. Restart reloads the scene, so
            // a new Input10 instance exists and the ray starts level.
            Vector3[] ray = Points(Lab(10, "AngleInput -30", "wait 0.02"), "line Emitter");
            Assert.Equal(-4, ray[1].x, 2);
            Assert.Equal(-19.47f, Slope(ray, 1), 1);
            Input10 before = Object.FindFirstObjectByType<Input10>();
            string screen = Do("Restart");
            Assert.NotSame(before, Object.FindFirstObjectByType<Input10>());
            Assert.Equal(0, Slope(Points(screen, "line Emitter"), 0), 1);
        }
    }
}
