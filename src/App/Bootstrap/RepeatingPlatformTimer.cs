/*
 * A repeating TimerBase mapped onto SetInterval and ClearInterval, so the callback recurs until
 * Stop. It implements IRepeatingTimer so TimerFactory can return it as one.
 */
using System;
using Ace.Timings.Timers;

namespace App.Bootstrap
{
    internal partial class RepeatingPlatformTimer : TimerBase, IRepeatingTimer
    {
        private readonly IPlatformTimerProvider _platformTimerProvider;

        public RepeatingPlatformTimer(object timerId, TimerCallbackDelegate callback, IPlatformTimerProvider platformTimerProvider) : base(timerId, callback) => _platformTimerProvider = platformTimerProvider;

        protected override int StartNativeTimer(int duration, Action action)
        {
            // Here duration is the spacing between firings, not a total run time.
            return _platformTimerProvider.SetInterval(action, duration);
        }

        protected override void StopNativeTimer(int id)
        {
            _platformTimerProvider.ClearInterval(id);
        }
    }
}
