// Stand-in for the page's timer functions (setTimeout, setInterval and their clear functions),
// which the compiled code calls in a browser: here they run on real time on the thread pool, one
// callback at a time, as a page runs them.
using System;
using System.Collections.Generic;
using System.Threading;
using Ace.Timings.Timers;

namespace Page
{
    public class PageTimers : IPlatformTimerProvider
    {
        private readonly object _lock = new object();
        private readonly Dictionary<int, Timer> _timers = new Dictionary<int, Timer>();
        private int _lastHandle;

        public int SetInterval(Action callback, int milliseconds)
        {
            return Add(callback, milliseconds, milliseconds);
        }

        public void ClearInterval(int intervalID)
        {
            Clear(intervalID);
        }

        public int SetTimeout(Action callback, int milliseconds)
        {
            return Add(callback, milliseconds, Timeout.Infinite);
        }

        public void ClearTimeout(int timeoutID)
        {
            Clear(timeoutID);
        }

        private int Add(Action callback, int milliseconds, int period)
        {
            lock (_lock)
            {
                var handle = ++_lastHandle;
                _timers[handle] = new Timer(_ => Run(handle, callback, period), null, milliseconds, period);
                return handle;
            }
        }

        private void Run(int handle, Action callback, int period)
        {
            lock (_lock)
            {
                // A timer cleared while this call waited for the lock no longer runs.
                if (!_timers.ContainsKey(handle))
                {
                    return;
                }

                if (period == Timeout.Infinite)
                {
                    Clear(handle);
                }

                callback();
            }
        }

        private void Clear(int handle)
        {
            lock (_lock)
            {
                if (_timers.Remove(handle, out var timer))
                {
                    timer.Dispose();
                }
            }
        }
    }
}
