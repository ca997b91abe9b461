/*
 * Checks labs 2 to 5 by sending input commands, waiting, and comparing the formatted readouts and
 * body positions on the screen. Chained Do calls carry the lab's state forward, so later asserts
 * depend on the earlier entries.
 */
using UnityEngine;
using Xunit;
using static Labs.Tests.Play;

namespace Labs.Tests
{
    /// <summary>
    /// Labs 2 to 5: circle, plane motion, cylinder, throw.
    /// </summary>
    public class MotionTests
    {
        [Fact]
        public void CircleGivesAngularAndLinearSpeed()
        {
            // ω = 2π·0.5 ≈ 3.14 rad/s, which is 0.5 turns in 1 s. The linear speed is ω·r ≈ 6.28
            // m/s. After half a turn the body is at (−2, 0), and Replace removes a −0.0 sign.
            string screen = Lab(2, "RadiusInput 2", "FrequencyInput 0.5", "ToggleMoving", "wait 1");
            Assert.Equal("3.1 рад/с", Line(screen, "speed"));
            Assert.Equal("0.5 об.", Line(screen, "rotations"));
            Assert.Equal("6.3 м/с", Line(screen, "linearSpeed"));
            Assert.Equal("6.3 м", Line(screen, "distance"));
            Assert.Equal("(-2.0, 0.0)", Line(screen, "pos").Replace("-0.0)", "0.0)"));
        }

        [Fact]
        public void CameraAndLayerFollowRadiusOverTwo()
        {
            string screen = Lab(2, "RadiusInput 4", "FrequencyInput 0.5", "ToggleMoving", "wait 0.1");
            // The camera's z is −10·(r/2): −20 for radius 4 and −10 for radius 2.
            Assert.Equal(-20, Points(screen, "Main Camera")[0].z, 2);
            Assert.StartsWith("(0.00, 0.00, 5.00) scale (2.67, 2.67, 2.67)", Line(screen, "Layer"));
            screen = Do("RadiusInput 2", "ToggleMoving", "wait 0.1");
            Assert.Equal(-10, Points(screen, "Main Camera")[0].z, 2);
            Assert.StartsWith("(0.00, 0.00, 5.00) scale (2.00, 2.00, 2.00)", Line(screen, "Layer"));
        }

        [Fact]
        public void PlaneMotionStopsAndHoldsAtT2()
        {
            // From T1 to T2 gives 3 s. ax = 2, and ay grows as D·(t − T1), reaching 3. This gives
            // vx = 2·3 = 6, vy = 3²/2 = 4.5, x = ½·2·9 = 9 and y = 3³/6 = 4.5. The run stops at t
            // = 4, inside the 5 s wait.
            string screen = Lab(3, "T1Input 1", "T2Input 4", "AInput 2", "DInput 1", "ToggleMoving", "wait 5");
            Assert.Equal("(6.0, 4.5) м/с", Line(screen, "speed"));
            Assert.Equal("(2.0, 3.0) м/с2", Line(screen, "acceleration"));
            Assert.Equal("play", Line(screen, "button"));
            Assert.Equal("(9.00, 4.50, 0.00)", Line(screen, "Body"));
            // Pressing start again keeps the end state.
            string again = Do("ToggleMoving", "wait 1");
            foreach (string name in new[] { "speed", "acceleration", "time", "Body" })
                Assert.Equal(Line(screen, name), Line(again, name));
        }

        [Fact]
        public void PlaneMotionWaitsT1FromRest()
        {
            // Before T1 the body rests. At t = 2 it has had 1 s of acceleration, so vx = 2 and vy
            // stays 0 with D unset.
            string screen = Lab(3, "T1Input 1", "T2Input 4", "AInput 2", "ToggleMoving", "wait 0.9");
            Assert.Equal("(0.0, 0.0) м/с", Line(screen, "speed"));
            Assert.Equal("(0.00, 0.00, 0.00)", Line(screen, "Body"));
            Assert.Equal("(2.0, 0.0) м/с", Line(Do("wait 1.1"), "speed"));
        }

        [Fact]
        public void CylinderAdvancesAndCircles()
        {
            // v = 1 + 2·2 = 5 m/s and the axial x = 1·2 + ½·2·2² = 6. The body stays 1 from the
            // axis in y–z.
            string screen = Lab(4, "LinSpeedInput 1", "AInput 2", "RadiusInput 1", "ToggleMoving", "wait 2");
            Assert.Equal("5.0 м/с", Line(screen, "speed"));
            Assert.Equal("2.0 м/с2", Line(screen, "acceleration"));
            // The path adds the axial and the turning speed as perpendicular vectors.
            Assert.Equal("7.3 м", Line(screen, "distance"));
            Vector3 body = Points(screen, "Body")[0];
            Assert.Equal(6, body.x, 1);
            Assert.Equal(1, Mathf.Sqrt(body.y * body.y + body.z * body.z), 1);
        }

        [Fact]
        public void ThrowLandsAtHeightZeroAndStops()
        {
            // For a level throw the range is speed × time, 10 × 1.440 = 14.4 m. The run stops once
            // the body lands at y = 0.
            string screen = Lab(5, "HeightInput 10", "SpeedInput 10", "ToggleMoving", "wait 3");
            Assert.Equal("14.4 м", Line(screen, "range"));
            Assert.Equal("1.440 с", Line(screen, "time"));
            Assert.Equal("(14.40, 0.00, 0.00)", Line(screen, "Body"));
            Assert.Equal("play", Line(screen, "button"));
            // A decimal comma reads as a point.
            Assert.StartsWith("(0.00, 2.50, 0.00)", Line(Do("HeightInput 2,5"), "Body"));
        }

        [Fact]
        public void ThrowSpeedAndThrustLockEachOther()
        {
            // A nonzero speed locks the acceleration field and zero frees it. Likewise an
            // acceleration locks speed, and an empty entry frees it.
            Assert.Equal("acceleration", Line(Lab(5, "SpeedInput 10"), "locked"));
            Assert.Null(Line(Do("SpeedInput 0"), "locked"));
            Assert.Equal("speed", Line(Do("AccelerationInput 5"), "locked"));
            Assert.Null(Line(Do("AccelerationInput"), "locked"));
        }

        [Fact]
        public void ThrowWarnsWhenNetAccelerationIsNotDownAndArrowShowsAngle()
        {
            // The thrust's vertical part is 20·sin20° ≈ 6.8, which is less than g, so the net
            // acceleration still points down. At 90° the 20 upward beats g, and the warning
            // appears.
            Assert.Null(Line(Lab(5, "AccelerationInput 20", "AngleInput 20"), "warning"));
            Assert.NotNull(Line(Do("AngleInput 90"), "warning"));
            Assert.Contains("angle 90.00", Line(Do("wait 0.02"), "Arrow"));
        }
    }
}
