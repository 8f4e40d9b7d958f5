/*
 * Per-counter state: the one-shot and repeating timers, the combined completion and tick handlers,
 * and the start time. The Raise methods serve as timer callbacks and forward to the handlers when
 * any exist.
 */
using System;
using Ace.Timings.Timers;

namespace Ace.Timings.Counters
{
    public class CounterModel
    {
        private ITimer _timer;
        private ITimer _repeatingTimer;
        private Action _onCompletion;
        private Action _onTick;
        private int _startTime;

        public ITimer Timer
        {
            get => _timer;
            set => _timer = value;
        }

        public ITimer RepeatingTimer
        {
            get => _repeatingTimer;
            set => _repeatingTimer = value;
        }

        public Action OnCompletion
        {
            get => _onCompletion;
            set => _onCompletion = value;
        }

        public Action OnTick
        {
            get => _onTick;
            set => _onTick = value;
        }

        /// <summary>
        /// Assigning null keeps the previous value, and the getter never yields null: an unset
        /// value reads 0.
        /// </summary>
        public int? StartTime
        {
            get => _startTime;
            set
            {
                if (!value.HasValue)
                {
                    return;
                }

                _startTime = value.Value;
            }
        }

        /// <summary>
        /// The timerId parameter exists only to match TimerCallbackDelegate; it is not used.
        /// </summary>
        internal void RaiseCompletion(object timerId)
        {
            if (OnCompletion == null)
            {
                return;
            }

            OnCompletion();
        }

        internal void RaiseTick(object timerId)
        {
            if (OnTick == null)
            {
                return;
            }

            OnTick();
        }
    }
}
