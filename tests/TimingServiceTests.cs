/*
 * Drives the timing service only through notifications sent via a TestHost. Send puts the timer id
 * in the notification's type and the delay, a boxed uint, in its body. Received records each
 * elapsed notification as name and id, and timers fire only when a test calls FireAll.
 */
using System;
using App.Strings;
using Xunit;

namespace Ace.Timings.Tests
{
    public class TimingServiceTests
    {
        private readonly TestHost _host = new TestHost();

        [Fact]
        public void SingleTimerSendsOneElapsedNotificationForItsId()
        {
            _host.Send(StringTable.GetStartNotification(), "a", 100u);
            _host.Timers.FireAll();
            // The first FireAll removed the single timer's timeout, so the second finds nothing
            // and only one notification arrives.
            _host.Timers.FireAll();

            Assert.Equal(new[] { StringTable.GetElapsedNotification() + " a" }, _host.Received);
        }

        [Fact]
        public void StopTimerBeforeItFiresPreventsIt()
        {
            _host.Send(StringTable.GetStartNotification(), "a", 100u);
            _host.Send(StringTable.GetStopNotification(), "a");
            _host.Timers.FireAll();

            Assert.Empty(_host.Received);
        }

        [Fact]
        public void RepeatingTimerSendsEachIntervalUntilStopped()
        {
            _host.Send(StringTable.GetStartRepeatingNotification(), "r", 100u);
            _host.Timers.FireAll();
            _host.Timers.FireAll();
            _host.Send(StringTable.GetStopRepeatingNotification(), "r");
            // The stop cleared the interval, so two notifications arrive before it and none after.
            _host.Timers.FireAll();

            var elapsed = StringTable.GetRepeatingElapsedNotification() + " r";
            Assert.Equal(new[] { elapsed, elapsed }, _host.Received);
        }

        [Fact]
        public void ResumeSendsEachHeldRepeatingIdOnceNewestFirst()
        {
            _host.Send(StringTable.GetStartRepeatingNotification(), "a", 100u);
            _host.Send(StringTable.GetStartRepeatingNotification(), "b", 100u);
            _host.Send(StringTable.GetSuspendNotification(), null);
            _host.Timers.FireAll();
            // Both repeating timers elapse twice while suspended, yet nothing arrives for them.
            _host.Timers.FireAll();
            // Single timers are not held while suspended.
            _host.Send(StringTable.GetStartNotification(), "s", 100u);
            _host.Timers.FireAll();

            var elapsed = StringTable.GetElapsedNotification() + " s";
            Assert.Equal(new[] { elapsed }, _host.Received);

            _host.Send(StringTable.GetResumeNotification(), null);
            // The first resume sends one notification per held id, newest first; the second sends
            // nothing more.
            _host.Send(StringTable.GetResumeNotification(), null);

            var repeating = StringTable.GetRepeatingElapsedNotification();
            Assert.Equal(new[] { elapsed, repeating + " b", repeating + " a" }, _host.Received);
        }

        [Fact]
        public void StartWithABodyThatIsNotABoxedUintThrows()
        {
            // Plain 100 boxes an int, and unboxing an int as uint throws InvalidCastException.
            Assert.Throws<InvalidCastException>(() => _host.Send(StringTable.GetStartNotification(), "a", 100));
        }

        [Fact]
        public void StoppingAnUnknownIdDoesNothing()
        {
            _host.Send(StringTable.GetStopNotification(), "unknown");
            _host.Send(StringTable.GetStopRepeatingNotification(), "unknown");

            // Stops for unknown ids clear no platform timer.
            Assert.Empty(_host.Timers.Cleared);
        }
    }
}
