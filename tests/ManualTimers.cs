/*
 * Imitates the platform timer functions for tests. SetTimeout and SetInterval only store the
 * callback under a new handle, the clear calls record the handle and drop it, and nothing runs
 * until FireAll. Handles count up from 1 across both kinds, so the first timer set gets handle 1.
 */
using System;
using System.Collections.Generic;
using Ace.Timings.Timers;

namespace Ace.Timings.Tests
{
    /// <summary>
    /// The test's platform timers: nothing fires until the test fires it.
    /// </summary>
    internal class ManualTimers : IPlatformTimerProvider
    {
        private readonly Dictionary<int, Action> _timeouts = new Dictionary<int, Action>();
        private readonly Dictionary<int, Action> _intervals = new Dictionary<int, Action>();
        private int _lastHandle;

        public List<int> Cleared { get; } = new List<int>();

        public int Running => _timeouts.Count + _intervals.Count;

        /// <summary>
        /// The delay of the latest SetTimeout; SetInterval leaves it unchanged.
        /// </summary>
        public int LastTimeout { get; private set; }

        public int SetInterval(Action callback, int milliseconds)
        {
            _intervals[++_lastHandle] = callback;
            return _lastHandle;
        }

        public void ClearInterval(int intervalID)
        {
            Cleared.Add(intervalID);
            _intervals.Remove(intervalID);
        }

        public int SetTimeout(Action callback, int milliseconds)
        {
            LastTimeout = milliseconds;
            _timeouts[++_lastHandle] = callback;
            return _lastHandle;
        }

        public void ClearTimeout(int timeoutID)
        {
            Cleared.Add(timeoutID);
            _timeouts.Remove(timeoutID);
        }

        /// <summary>
        /// Fires every running timer once, as if their time had come; timeouts end.
        /// </summary>
        public void FireAll()
        {
            // Timeouts are copied and removed before any runs, so each fires once, and a timeout
            // set from within a callback waits for the next FireAll.
            var timeouts = new List<Action>(_timeouts.Values);
            _timeouts.Clear();
            foreach (var callback in timeouts)
            {
                callback();
            }

            // Intervals stay stored and fire again on each FireAll until cleared; iterating a copy
            // lets a callback clear one without breaking the loop.
            foreach (var callback in new List<Action>(_intervals.Values))
            {
                callback();
            }
        }
    }
}
