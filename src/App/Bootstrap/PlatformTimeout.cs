/*
 * A one-shot TimerBase that maps Start and Stop onto the provider's SetTimeout and ClearTimeout.
 */
using System;
using Ace.Timings.Timers;

namespace App.Bootstrap
{
    internal partial class PlatformTimeout : TimerBase
    {
        private readonly IPlatformTimerProvider _platformTimerProvider;

        public PlatformTimeout(object timerId, TimerCallbackDelegate callback, IPlatformTimerProvider platformTimerProvider) : base(timerId, callback) => _platformTimerProvider = platformTimerProvider;

        protected override int StartNativeTimer(int duration, Action action)
        {
            // The returned handle becomes TimerBase's _id, and a positive handle counts as
            // running. Firing does not reset it, so a later Stop still calls ClearTimeout with
            // that handle.
            return _platformTimerProvider.SetTimeout(action, duration);
        }

        protected override void StopNativeTimer(int id)
        {
            _platformTimerProvider.ClearTimeout(id);
        }
    }
}
