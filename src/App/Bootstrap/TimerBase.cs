/*
 * Shared start and stop logic for platform timers. It keeps the provider's handle in _id, treats
 * any positive handle as running, and routes the native callback to the id-bound
 * TimerCallbackDelegate. Subclasses supply only the native start and stop calls.
 */
using System;
using Ace.Timings.Timers;

namespace App.Bootstrap
{
    internal abstract class TimerBase : ITimer
    {
        private readonly object _timerId;
        private readonly TimerCallbackDelegate _callback;
        private int _id;

        protected abstract int StartNativeTimer(int duration, Action action);
        protected abstract void StopNativeTimer(int id);

        protected bool IsRunning => _id > 0;

        public TimerBase(object timerId, TimerCallbackDelegate callback)
        {
            _timerId = timerId;
            _callback = callback;
        }

        public void Start(uint duration)
        {
            // Restarting stops the previous native timer first, so one object never holds two live
            // handles.
            if (_id > 0)
            {
                Stop();
            }

            // The unchecked uint-to-int cast wraps above int.MaxValue; for example, 3000000000
            // becomes -1294967296.
            _id = StartNativeTimer((int)duration, OnComplete);
        }

        public void Stop()
        {
            // _id starts at 0 and is reset to -1, and both values mean not running, so repeated
            // Stop calls are ignored.
            if (_id <= 0)
            {
                return;
            }

            StopNativeTimer(_id);
            ResetTimerId();
        }

        private void OnComplete()
        {
            _callback.Invoke(_timerId);
        }

        private void ResetTimerId()
        {
            _id = -1;
        }

        /// <summary>
        /// Disposing only stops the timer; the object can still be started again afterwards.
        /// </summary>
        public void Dispose() => Stop();
    }
}
