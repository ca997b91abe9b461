/*
 * Each test opens lab 11 or 12 with Lab and a list of input commands, then sends more commands
 * with Do. Both return the screen text. Line gives the entry for a key, or null when there is
 * none, and the tests check the first position that Points gives for an entry.
 */
using UnityEngine;
using Xunit;
using static Labs.Tests.Play;

namespace Labs.Tests
{
    /// <summary>
    /// Labs 11 and 12: gears, gear train, hydraulic press, floating body.
    /// </summary>
    public class GearsAndPressTests
    {
        [Fact]
        public void TwoGearsTurnByTheirRatio()
        {
            string screen = Lab(11, "Z1Input 20", "Z2Input 40", "D1Input 40", "D2Input 80", "W1Input 90");
            // Both modules are 2 (40/20 and 80/40), so no warning appears; 45 is 90 × 20/40, and
            // 0.125 is 45/360.
            Assert.Null(Line(screen, "warning"));
            Assert.Equal("45.00 град./с", Line(screen, "speed1"));
            Assert.Equal("0.125 1/с", Line(screen, "frequency"));
            screen = Do("ToggleMoving", "wait 1");
            Assert.Contains("angle 90.00", Line(screen, "Small gear"));
            Assert.Contains("angle -45.00", Line(screen, "Large gear"));
        }

        [Fact]
        public void UnequalModulesWarnAndNothingTurns()
        {
            string screen = Lab(11, "W1Input 90", "D2Input 60", "ToggleMoving", "wait 1");
            Assert.NotNull(Line(screen, "warning"));
            Assert.DoesNotContain("angle", Line(screen, "Small gear"));
            // A module entered skips the check.
            Assert.Null(Line(Do("MInput 2"), "warning"));
        }

        [Fact]
        public void ModuleAndSizeFieldsLockEachOther()
        {
            Assert.Equal("z1, z2, d1, d2", Line(Lab(11, "MInput 2"), "locked"));
            Assert.Null(Line(Do("MInput 0"), "locked"));
            Assert.Equal("m", Line(Do("Z1Input 20"), "locked"));
            // With z1, z2 and d1 zeroed, the module stays locked, so d2 must still hold a value;
            // replacing it with text that is no number frees the module.
            Assert.Equal("m", Line(Do("Z1Input 0", "Z2Input 0", "D1Input 0"), "locked"));
            Assert.Null(Line(Do("D2Input x"), "locked"));
        }

        [Fact]
        public void LargerGearDrivesWhenD1IsLargerOrTheRatioBelowOne()
        {
            string screen = Lab(11, "W1Input 90", "Z1Input 40", "Z2Input 20", "D1Input 80", "D2Input 40");
            // 90 × 40/20 gives 180; the larger gear now sits at x = -2.
            Assert.Equal("180.00 град./с", Line(screen, "speed1"));
            Assert.StartsWith("(-2.00, 0.00, 0.00)", Line(screen, "Large gear"));
            screen = Do("D1Input 40", "D2Input 80", "UInput 0.5", "ToggleMoving", "wait 0.5");
            // After 0.5 s, the large gear's 45 means 90 deg/s, and the small gear's 90 means twice
            // that speed in the other direction.
            Assert.Contains("angle 45.00", Line(screen, "Large gear"));
            Assert.Contains("angle -90.00", Line(screen, "Small gear"));
        }

        [Fact]
        public void GearTrainTurnsEachGearAtItsSpeed()
        {
            string screen = Lab(11, "SwitchTask false", "W12Input 60", "ToggleMoving", "wait 1");
            // Gear 1 turns 60. Gears 2 and 3 share -30, half the speed in the other direction.
            // Gear 4 turns 10, a third of gear 3's speed with the sign flipped, so 60 over 6 gives
            // the 10 of speed2.
            Assert.Equal("10.00 град./с", Line(screen, "speed2"));
            Assert.Null(Line(screen, "speed1"));
            Assert.Contains("angle 60.00", Line(screen, "Gear 1"));
            Assert.Contains("angle -30.00", Line(screen, "Gear 2"));
            Assert.Contains("angle -30.00", Line(screen, "Gear 3"));
            Assert.Contains("angle 10.00", Line(screen, "Gear 4"));
            screen = Do("SwitchTask true");
            Assert.Null(Line(screen, "Gear 1"));
            Assert.NotNull(Line(screen, "speed1"));
        }

        [Fact]
        public void PressMovesOnlyWhenTheForceBeatsTheLoad()
        {
            string screen = Lab(12, "S1Input 1", "S2Input 2", "FInput 100", "MassInput 10", "ToggleMoving", "wait 1");
            // The force needed is 10 kg × 9.81 × 1/2 = 49.05 N, the value the log shows below, so
            // 100 N drives the press.
            Assert.True(Points(screen, "Small piston")[0].y < -2);
            Assert.True(Points(screen, "Large piston")[0].y > 2);
            Assert.StartsWith("(3.00, 0.00, 0.00)", Line(Do("Restart"), "Large piston"));
            screen = Do("FInput 10", "ToggleMoving", "wait 1");
            // Only the force added in the last frame before the stop still acts.
            Assert.InRange(Points(screen, "Large piston")[0].y, 0, 0.15f);
            Assert.StartsWith("Необходимая сила для движения: 49.05 Н", Line(screen, "log"));
            Assert.StartsWith("(3.00, 0.00, 0.00)", Line(Lab(12, "FInput 10", "MassInput 10", "ToggleMoving", "wait 1"), "Large piston"));
            // With no load any force lifts the piston.
            Assert.True(Points(Lab(12, "MassInput 0", "FInput 10", "ToggleMoving", "wait 0.5"), "Large piston")[0].y > 2);
        }

        [Fact]
        public void BodyFloatsWithHalfItsVolumeUnderWater()
        {
            string screen = Lab(12, "SwitchTask false", "P1Input 1000", "P2Input 500", "VInput 1", "SpeedInput 1", "ToggleMoving");
            float low = 1, high = 0;
            for (int i = 0; i < 150; i++)
            {
                screen = Do("wait 0.02");
                float volume = float.Parse(Line(screen, "volume").Split(' ')[0]);
                low = System.Math.Min(low, volume);
                high = System.Math.Max(high, volume);
            }
            Assert.Equal("500 кг/м3", Line(screen, "density"));
            // Density 500 in water of 1000 leaves half the volume under water. The body bobs, so
            // the test checks, to one decimal, the midpoint of the lowest and highest readings
            // over 150 × 0.02 = 3 s.
            Assert.Equal(0.5f, (low + high) / 2, 1);
            Vector3 body = Points(screen, "Floating body")[0];
            Assert.Equal(3, body.x, 1);
            // The camera follows the body in x and goes back to 0 once the first task is shown
            // again.
            Assert.Equal(body.x, Points(screen, "Main Camera")[0].x, 2);
            Assert.Null(Line(Do("SwitchTask true"), "Floating body"));
            Assert.Equal(0, Points(Do(), "Main Camera")[0].x, 2);
        }

        [Fact]
        public void RandomDensityChangesEveryFiveSeconds()
        {
            string screen = Lab(12, "SwitchTask false", "P2Input 1000", "RandDensityInput true", "ToggleMoving", "wait 4.9");
            // At 4.9 s the entered 1000 still holds; by 5.1 s it has been replaced.
            Assert.Equal("1000 кг/м3", Line(screen, "density"));
            Assert.NotEqual("1000 кг/м3", Line(Do("wait 0.2"), "density"));
        }
    }
}
