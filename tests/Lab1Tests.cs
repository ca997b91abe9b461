/*
 * Checks lab 1, a body moving under a constant acceleration in three axes. The tests cover its
 * readouts, the play and pause states, bad input, and the trail and layer that react to the
 * scene's edges.
 */
using UnityEngine;
using Xunit;
using static Labs.Tests.Play;

namespace Labs.Tests
{
    public class Lab1Tests
    {
        [Fact]
        public void ConstantAccelerationGivesSpeedAndTime()
        {
            // v = 1 + 2·1 = 3 m/s and x = 1·1 + ½·2·1² = 2. The button reads pause while the body
            // is moving.
            string screen = Lab(1, "SpeedInputX 1", "AccelerationInputX 2", "ToggleMoving", "wait 1");
            Assert.Equal("1.000 с", Line(screen, "time"));
            Assert.Equal("(3.0, 0.0, 0.0) м/с", Line(screen, "speed"));
            Assert.Equal("(2.0, 0.0, 0.0)", Line(screen, "pos"));
            Assert.Equal("pause", Line(screen, "button"));
        }

        [Fact]
        public void BadEntryCountsAsZeroAndStopsTheRun()
        {
            // An unparsable speed stops the run at 0.5 s, and the next wait leaves the time
            // unchanged. After a restart the speed counts as 0, so the distance stays at the 2 ×
            // 0.5 = 1.0 m already covered.
            string screen = Lab(1, "SpeedInputX 2", "ToggleMoving", "wait 0.5", "SpeedInputX abc");
            Assert.Equal("play", Line(screen, "button"));
            screen = Do("wait 0.5");
            Assert.Equal("0.500 с", Line(screen, "time"));
            screen = Do("ToggleMoving", "wait 0.5");
            Assert.Equal("(0.0, 0.0, 0.0) м/с", Line(screen, "speed"));
            Assert.Equal("1.0 м", Line(screen, "distance"));
        }

        [Fact]
        public void PauseHoldsTheReadoutsAndRestartZeroesThem()
        {
            // Both screens are compared line by line, so any readout that keeps changing during
            // the pause fails the test.
            string moving = Lab(1, "SpeedInputY 1", "ToggleMoving", "wait 0.5", "ToggleMoving");
            string paused = Do("wait 1");
            foreach (string name in new[] { "time", "distance", "pos", "speed", "Body" })
                Assert.Equal(Line(moving, name), Line(paused, name));
            string screen = Do("Restart");
            Assert.Equal("0.000 с", Line(screen, "time"));
            Assert.Equal("(0.0, 0.0, 0.0)", Line(screen, "pos"));
            Assert.Equal("(0.00, 0.00, 0.00)", Line(screen, "Body"));
        }

        [Fact]
        public void TrailFadesAndLayerShiftsAtItsEdges()
        {
            string screen = Lab(1, "SpeedInputX 10", "SpeedInputY 6", "ToggleMoving", "wait 1");
            Assert.Equal("10 copies", Line(screen, "trail"));
            // Crossed the right edge at x = 8 and the top one at y = 5.
            Assert.StartsWith("(8.00, 8.00, 5.00)", Line(screen, "Layer"));
            // After a pause and another 1.1 s the trail line is gone.
            Assert.Null(Line(Do("ToggleMoving", "wait 1.1"), "trail"));
            Assert.StartsWith("(0.00, 0.00, 5.00)", Line(Do("Restart"), "Layer"));
            // The far edge at z = 4 shifts the layer 10 back from where it was.
            Assert.StartsWith("(0.00, 0.00, 15.00)", Line(Lab(1, "SpeedInputZ 10", "ToggleMoving", "wait 0.5"), "Layer"));
        }
    }
}
