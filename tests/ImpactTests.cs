/*
 * Drives labs 6 to 8 through the shared Lab and Do helpers and reads named lines of the returned
 * screen text. Lab loads a fresh scene and Do keeps running on that same scene, so each chained
 * call depends on what the earlier commands left set. Some tests also reach into scene objects
 * directly: they set the obstacle kind and read its Rigidbody.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Labs.Tests.Play;

namespace Labs.Tests
{
    /// <summary>
    /// Labs 6 to 8: impact of two cubes, ball among obstacles, block on an incline.
    /// </summary>
    public class ImpactTests
    {
        [Fact]
        public void ElasticImpactPassesTheSpeedOn()
        {
            // With equal masses and restitution 1, the speeds swap: v1' = (m1 − e·m2)·v1/(m1 + m2)
            // = 0 and v2' = (1 + e)·m1·v1/(m1 + m2) = 4. Cube 2 then moves along +x.
            string screen = Lab(6, "M1Input 1", "V1Input 4", "M2Input 1", "V2Input 0", "RestitutionInput 1", "ToggleMoving", "wait 4");
            Assert.Equal("0.0 м/с", Line(screen, "velocity1"));
            Assert.Equal("4.0 м/с", Line(screen, "velocity2"));
            Assert.Equal("(1.0, 0.0)", Line(screen, "velocity2Dir"));
            Assert.Null(Line(screen, "warning"));
        }

        [Fact]
        public void RestitutionWarningAndOffCentreImpact()
        {
            // With restitution 0 both cubes leave at the shared speed m1·4/(m1 + m2). Getting 2.0
            // from 4 means the default masses are equal.
            string screen = Lab(6, "V1Input 4", "RestitutionInput 0", "ToggleMoving", "wait 4");
            Assert.Equal("2.0 м/с", Line(screen, "velocity1"));
            Assert.Equal("2.0 м/с", Line(screen, "velocity2"));
            // Restitution is clamped to 1.
            Assert.Equal("4.0 м/с", Line(Do("RestitutionInput 5", "ToggleMoving", "wait 4"), "velocity2"));
            Assert.NotNull(Line(Do("V1Input 0"), "warning"));
            // When both cubes move at 2 m/s the gap between them never closes, so the warning line
            // appears.
            Assert.NotNull(Line(Do("V1Input 2", "V2Input 2"), "warning"));
            // Points takes the first coordinate triple on the Cube 1 line, which is its position.
            // An off-centre impact lifts cube 1 to a y between 0.1 and 1.
            float lift = Points(Do("CenterInput false"), "Cube 1")[0].y;
            Assert.InRange(lift, 0.1f, 1f);
        }

        [Fact]
        public void BallReachesTheTargetAndDrawsItsPath()
        {
            // An angle of 18.43° gives tan ≈ 1/3. Five seconds is long enough for the ball to
            // reach the target.
            string screen = Lab(7, "SpeedInput 5", "AngleInput 18.43", "ToggleMoving", "wait 5");
            Assert.Equal("Цель достигнута", Line(screen, "targetText"));
            Assert.Equal(2, Points(screen, "line Ball").Length);
            // Restart puts the button back to play. Do() with no commands only reads the current
            // screen, which no longer has a target line.
            Assert.Equal("play", Line(Do("Restart"), "button"));
            Assert.Null(Line(Do(), "targetText"));
        }

        /// <summary>
        /// For equal masses the movable row keeps the speed-squared sum, 1.86² + 4.64² ≈ 25 = 5². A
        /// plain bounce keeps 5, and the speed-gaining kind gives 5 × 1.25 = 6.25.
        /// </summary>
        [Theory]
        [InlineData("plain", 5, 0)]
        [InlineData("speed-gaining", 6.25, 0)]
        [InlineData("movable", 1.86, 4.64)]
        public void ObstacleKindsBounceTheBall(string kind, float ballSpeed, float obstacleSpeed)
        {
            Lab(7, "SpeedInput 5", "AngleInput -21.8");
            Obstacle obstacle = Object.FindFirstObjectByType<Obstacle>();
            // This overrides whatever kind the lab set up for the obstacle, so every row starts
            // from a known kind.
            if (kind == "movable")
                obstacle.SetDynamic();
            else
                obstacle.SetStatic(kind == "speed-gaining");
            string screen = Do("ToggleMoving", "wait 2.5");
            Assert.Equal($"{ballSpeed:0.0} м/с", Line(screen, "speed"));
            // Compares the obstacle's speed to one decimal place after the 2.5 s run.
            Assert.Equal(obstacleSpeed, obstacle.GetComponent<Rigidbody>().linearVelocity.magnitude, 1);
            Assert.Equal(2, Points(screen, "line Ball").Length);
            // A pushed obstacle made movable again starts still.
            obstacle.SetDynamic();
            Assert.Equal(Vector3.zero, obstacle.GetComponent<Rigidbody>().linearVelocity);
        }

        [Fact]
        public void RestartDrawsObstacleKindsAnew()
        {
            Lab(7);
            // Restarts 30 times and takes the last word of every Obstacle line, then removes
            // duplicates and sorts them. Each of the three kinds must turn up at least once.
            string[] kinds = Enumerable.Range(0, 30).SelectMany(i => Do("Restart").Split('\n'))
                .Where(l => l.StartsWith("Obstacle")).Select(l => l.Split(' ').Last()).Distinct().OrderBy(k => k).ToArray();
            Assert.Equal(new[] { "movable", "plain", "speed-gaining" }, kinds);
        }

        [Fact]
        public void HangingMassPullsTheBlockUpTheSlope()
        {
            // a = g·(m2 − m1·sin30° − μ·m1·cos30°)/(m1 + m2) = 9.81 × (1 − 0.5 − 0.173)/2 ≈ 1.60
            // m/s². After 1 s this gives 1.6 m/s.
            string screen = Lab(8, "AngleInput 30", "FrictionInput 0.2", "M1Input 1", "M2Input 1", "ToggleMoving", "wait 1");
            Assert.Equal("1.6 м/с", Line(screen, "speed"));
            Vector3[] rope = Points(screen, "line Pulley");
            // The rope's first point sits on the block and its third point on the hanging body.
            Assert.Equal(Points(screen, "Block")[0], rope[0]);
            Assert.Equal(Points(screen, "Hanging body")[0], rope[2]);
            Assert.True(rope[0].x > -3 && rope[2].y < 0);
        }

        [Fact]
        public void BlockStartsOnlyWhenTheDriveBeatsSlopeAndFriction()
        {
            // Starting needs m2 > m1·(sin30° + μ·cos30°) = 0.5 + 0.173 ≈ 0.7 kg. With 0.5 kg the
            // block stays put and the log reports that mass.
            string screen = Lab(8, "AngleInput 30", "FrictionInput 0.2", "M1Input 1", "M2Input 0.5", "ToggleMoving", "wait 1");
            Assert.Equal("0.0 м/с", Line(screen, "speed"));
            Assert.StartsWith("Необходимая масса для старта: 0.7 кг", Line(screen, "log"));
            // With no hanging mass the force has to beat m1·g·(sin30° + μ·cos30°) ≈ 9.81 × 0.673 ≈
            // 6.6 N. A 5 N force is not enough.
            screen = Do("M2Input 0", "F0Input 5", "ToggleMoving", "wait 1");
            Assert.Equal("0.0 м/с", Line(screen, "speed"));
            Assert.StartsWith("Необходимая сила для старта: 6.6 Н", Line(screen, "log"));
            Assert.Equal("3.3 м/с", Line(Do("F0Input 10", "ToggleMoving", "wait 1"), "speed"));
        }

        [Fact]
        public void MassAndForceFieldsLockEachOther()
        {
            // Each step keeps the earlier entries. A hanging mass locks the acceleration and force
            // fields, and a force locks both mass fields. A force that does not parse leaves no
            // locked line at all.
            Assert.Equal("inputA, inputF0", Line(Lab(8, "M2Input 1"), "locked"));
            Assert.Equal("inputMx", Line(Do("M2Input 0"), "locked"));
            Assert.Equal("inputM2, inputMx", Line(Do("F0Input 10"), "locked"));
            Assert.Equal("inputA", Line(Do("F0Input 0"), "locked"));
            Assert.Null(Line(Do("F0Input x"), "locked"));
        }
    }
}
