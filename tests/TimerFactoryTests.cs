/*
 * Tests TimerFactory directly over a ManualTimers, without the host, to see which platform timers
 * each timer sets and clears.
 */
using System.Collections.Generic;
using Ace.Timings.Timers;
using Xunit;

namespace Ace.Timings.Tests
{
    public class TimerFactoryTests
    {
        private readonly ManualTimers _platform = new ManualTimers();
        private readonly TimerFactory _factory;

        public TimerFactoryTests()
        {
            _factory = new TimerFactory(_platform);
        }

        [Fact]
        public void TimerStartsAndStopsItsPlatformTimerAndPassesItsIdBack()
        {
            var fired = new List<object>();
            // fired.Add is the callback; the timer passes it the id, so "t1" is added once per
            // firing.
            var timer = _factory.CreateRepeatingTimer("t1", fired.Add);

            timer.Start(50);
            _platform.FireAll();
            timer.Stop();
            // After Stop the interval is gone, so this FireAll adds nothing and the list holds a
            // single entry.
            _platform.FireAll();

            Assert.Equal(new object[] { "t1" }, fired);
            Assert.Equal(0, _platform.Running);
        }

        [Fact]
        public void RestartingARunningTimerClearsItsOldHandleFirst()
        {
            var timer = _factory.CreateTimer("t1", id => { });

            timer.Start(50);
            timer.Start(50);

            // Handles start at 1, so a Cleared list of just 1 shows the first handle was cleared
            // before the second start set handle 2.
            Assert.Equal(new[] { 1 }, _platform.Cleared);
            Assert.Equal(1, _platform.Running);
        }

        [Fact]
        public void StoppingAStoppedTimerDoesNothing()
        {
            var timer = _factory.CreateTimer("t1", id => { });

            // A Stop before any Start and a second Stop in a row clear nothing, so only the one
            // Start's handle is cleared.
            timer.Stop();
            timer.Start(50);
            timer.Stop();
            timer.Stop();

            Assert.Equal(new[] { 1 }, _platform.Cleared);
        }

        [Fact]
        public void NullCallbackGivesNoTimer()
        {
            // A null callback gives null instead of a timer, for both kinds.
            Assert.Null(_factory.CreateTimer("t1", null));
            Assert.Null(_factory.CreateRepeatingTimer("t1", null));
        }
    }
}
