/*
 * Keeps one CounterModel per timer id. Each model pairs a one-shot timer that raises completion
 * with a repeating timer that raises ticks. Callers first register completion and tick handlers,
 * which are combined as multicast delegates. They then start the counter, either for a duration
 * from now or for what is left of an absolute start/end window. StopCounter halts both timers but
 * keeps the entry and its handlers. StopCounterAndUnregisterAllUpdates also drops the entry.
 * Registering before StartCounterForPeriod matters because its expired-window path reads the entry
 * directly.
 */
using System;
using System.Collections.Generic;
using Ace.Timings.Timers;

namespace Ace.Timings.Counters
{
    public class CounterManager : ICounterManager
    {
        private readonly ITimerFactory _timerFactory;
        private readonly Dictionary<string, CounterModel> _counters;

        public CounterManager(ITimerFactory timerFactory)
        {
            _timerFactory = timerFactory;
            _counters = new Dictionary<string, CounterModel>();
        }

        public void RegisterCounterUpdate(string timerId, Action onCompletion, Action onTick)
        {
            var counter = GetCounter(timerId);
            // Delegate.Combine appends to the invocation list. Combining with a null list yields
            // just the new handler, and registering the same handler twice makes it run twice per
            // event.
            counter.OnCompletion = (Action)Delegate.Combine(counter.OnCompletion, onCompletion);
            counter.OnTick = (Action)Delegate.Combine(counter.OnTick, onTick);
            // Needed when GetCounter returned a new, unstored model. For an existing entry it
            // writes back the same reference.
            _counters[timerId] = counter;
        }

        public void UnregisterCounterUpdate(string timerId, Action onCompletion, Action onTick)
        {
            if (!_counters.ContainsKey(timerId))
            {
                return;
            }

            var counter = _counters[timerId];
            // Delegate.Remove drops the last matching occurrence. Once every handler is gone the
            // property becomes null, and RaiseCompletion and RaiseTick skip a null delegate.
            counter.OnCompletion = (Action)Delegate.Remove(counter.OnCompletion, onCompletion);
            counter.OnTick = (Action)Delegate.Remove(counter.OnTick, onTick);
            _counters[timerId] = counter;
        }

        public void StartCounterForDuration(string timerId, uint intervalDuration, uint duration)
        {
            var startTime = TimingUtils.GetTimestamp();
            StartCounterInternal(timerId, startTime, intervalDuration, duration);
        }

        public void StartCounterForPeriod(string timerId, int startTime, int endTime, uint intervalDuration)
        {
            var currentTime = TimingUtils.GetTimestamp();

            // Example: start 100, end 160, now 130 gives elapsed 30, period 60 and remaining 30.
            var elapsedTime = currentTime - startTime;
            var totalTimePeriod = endTime - startTime;

            // Invalid when now is before the start, when the end is not after the start, or when
            // the window has already passed.
            var isTimerInvalid = elapsedTime < 0
                                 || totalTimePeriod <= 0
                                 || totalTimePeriod <= elapsedTime;

            if (isTimerInvalid)
            {
                // Completes at once without starting timers. The indexer needs an entry for
                // timerId to exist already and throws KeyNotFoundException otherwise.
                _counters[timerId].RaiseCompletion(timerId);
                return;
            }

            var remainingTimePeriod = totalTimePeriod - elapsedTime;
            // The remaining period is positive here, so the uint cast keeps its value. The
            // window's own start, not now, is recorded as StartTime.
            StartCounterInternal(timerId, startTime, intervalDuration, (uint)remainingTimePeriod);
        }

        private void StartCounterInternal(string timerId, int startTime, uint intervalDuration, uint duration)
        {
            // Halts any running timers first; AddTimers then replaces the timer objects, so the
            // old native timers could not be stopped afterwards.
            StopCounter(timerId);
            var counter = GetCounter(timerId);
            AddTimers(timerId, counter);
            StartTimers(intervalDuration, duration, counter);
            // This is the current timestamp in duration mode and the window start in period mode.
            counter.StartTime = startTime;
            _counters[timerId] = counter;
        }

        public void StopCounter(string timerId)
        {
            if (!_counters.ContainsKey(timerId))
            {
                return;
            }

            StopTimers(_counters[timerId]);
        }

        public void StopCounterAndUnregisterAllUpdates(string timerId)
        {
            if (!_counters.ContainsKey(timerId))
            {
                return;
            }

            StopTimers(_counters[timerId]);

            _counters.Remove(timerId);
        }

        public bool DoesTimerExist(string timerId)
        {
            return _counters.ContainsKey(timerId);
        }

        /// <summary>
        /// A counter that was registered but never started reports 0, because the backing field
        /// defaults to 0.
        /// </summary>
        public int? GetStartTime(string timerId)
        {
            if (!_counters.ContainsKey(timerId))
            {
                return null;
            }

            return _counters[timerId].StartTime;
        }

        private static void StopTimers(CounterModel counter)
        {
            // AddTimers sets both timers together, so before the first start both are null and
            // nothing is stopped.
            if (counter.Timer == null || counter.RepeatingTimer == null)
            {
                return;
            }

            counter.Timer.Stop();
            counter.RepeatingTimer.Stop();
        }

        private void AddTimers(string timerId, CounterModel counter)
        {
            // The model's Raise methods match TimerCallbackDelegate, so each new timer calls
            // straight into this model.
            counter.Timer = _timerFactory.CreateTimer(timerId, counter.RaiseCompletion);
            counter.RepeatingTimer = _timerFactory.CreateRepeatingTimer(timerId, counter.RaiseTick);
        }

        private static void StartTimers(uint intervalDuration, uint duration, CounterModel counter)
        {
            counter.Timer.Start(duration);
            counter.RepeatingTimer.Start(intervalDuration);
        }

        private CounterModel GetCounter(string timerId)
        {
            // A new model is not stored here; each caller writes it back into _counters itself.
            return _counters.ContainsKey(timerId) ? _counters[timerId] : new CounterModel();
        }
    }
}
