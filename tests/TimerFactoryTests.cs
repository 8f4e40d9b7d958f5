using System.Collections.Generic;
using Ace.Timings.Timers;
using Xunit;

namespace Ace.Timings.Tests
{
    public class TimerFactoryTests
    {
        [Fact]
        public void TimerStartsItsPlatformTimerAndPassesItsIdBack()
        {
            var platform = new ManualTimers();
            var fired = new List<object>();
            var timer = new TimerFactory(platform).CreateTimer("t1", fired.Add);

            timer.Start(50);
            platform.FireAll();

            Assert.Equal(new object[] { "t1" }, fired);
        }
    }
}
