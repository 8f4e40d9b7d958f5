/*
 * A notification-driven timer service. Six notifications map to starting and stopping repeating
 * and single timers, and to suspending and resuming. The notification's Type serves as the timer
 * id and its Body as the interval. Timers are created lazily per id through the factory and cached
 * in two dictionaries for reuse. A repeating timer that fires sends a repeating-elapsed
 * notification carrying its id. While suspended, those ids are recorded instead and sent on
 * resume. Single-timer completions are sent regardless of suspension.
 */
using System;
using System.Collections.Generic;
using Ace.Core;
using Ace.Core.Collections;
using Ace.Core.Notifications;
using Ace.Core.Services;
using Ace.Library.Build.CompilerServices.Attributes;
using Ace.Timings.Timers;
using App.Strings;

namespace Ace.Timings.Service
{
    [RegisterType("1ZO5Cl")]
    public class TimingService : BaseService
    {
        private readonly ITimerFactory _timerFactory;
        private readonly Dictionary<string, ITimer> _repeatingTimers;
        private readonly Dictionary<string, ITimer> _singleTimers;
        private readonly UniqueListString _suppressedTimerIds;
        private bool _suppressed;
        
        public TimingService(ITimerFactory timerFactory) : base(null, null)
        {
            _timerFactory = timerFactory;
            _repeatingTimers = new Dictionary<string, ITimer>();
            _singleTimers = new Dictionary<string, ITimer>();
            _suppressedTimerIds = new UniqueListString();
        }

        protected override void SetNotificationMap()
        {
            AddNotification(StringTable.GetStartRepeatingNotification(), StartRepeatingTimer);
            AddNotification(StringTable.GetStopRepeatingNotification(), StopRepeatingTimer);
            AddNotification(StringTable.GetStartNotification(), StartTimer);
            AddNotification(StringTable.GetStopNotification(), StopTimer);
            AddNotification(StringTable.GetSuspendNotification(), Suppress);
            AddNotification(StringTable.GetResumeNotification(), Release);
        }

        public void StartRepeatingTimer(INotification notification)
        {
            StartTimer(notification, GetRepeatingTimer);
        }

        public void StartTimer(INotification notification)
        {
            StartTimer(notification, GetTimer);
        }

        /// <summary>
        /// Gets or creates the timer and starts it. Starting a running timer restarts it, because
        /// TimerBase.Start stops the old native timer first.
        /// </summary>
        private void StartTimer(INotification notification, Func<string, ITimer> getTimer)
        {
            var timerId = GetTimerId(notification);
            var interval = GetTimerInterval(notification);
            var timer = getTimer(timerId);
            timer.Start(interval);
        }

        private string GetTimerId(INotification notification)
        {
            return notification.Type;
        }

        private uint GetTimerInterval(INotification notification)
        {
            // Body must be a boxed uint. Unboxing a boxed int or another type with this cast
            // throws InvalidCastException.
            return (uint)notification.Body;
        }

        public void StopRepeatingTimer(INotification notification)
        {
            StopTimer(notification, _repeatingTimers);
        }

        public void StopTimer(INotification notification)
        {
            StopTimer(notification, _singleTimers);
        }

        /// <summary>
        /// Stopping an unknown id does nothing. A stopped timer stays cached, so a later start with
        /// the same id reuses it.
        /// </summary>
        private void StopTimer(INotification notification, Dictionary<string, ITimer> timers)
        {
            var timerId = GetTimerId(notification);
            if (!timers.ContainsKey(timerId))
            {
                return;
            }
            timers[timerId].Stop();
        }


        private ITimer GetRepeatingTimer(string timerId)
        {
            if (_repeatingTimers.ContainsKey(timerId))
            {
                return _repeatingTimers[timerId];
            }

            var newTimer = _timerFactory.CreateRepeatingTimer(timerId, OnRepeatingTimerCompletion);
            _repeatingTimers[timerId] = newTimer;

            return newTimer;
        }

        private void OnRepeatingTimerCompletion(object timerId)
        {
            // Suspension affects only repeating timers; OnSingleTimerCompletion has no such check.
            if (_suppressed)
            {
                _suppressedTimerIds.Add((string)timerId);
                return;
            }
            
            // The timer id is passed as the last argument so receivers can tell which repeating
            // timer fired.
            SendNotification(StringTable.GetRepeatingElapsedNotification(), null, (string)timerId);
        }

        private ITimer GetTimer(string timerId)
        {
            if (_singleTimers.ContainsKey(timerId))
            {
                return _singleTimers[timerId];
            }

            var newTimer = _timerFactory.CreateTimer(timerId, OnSingleTimerCompletion);
            _singleTimers[timerId] = newTimer;

            return newTimer;
        }

        private void OnSingleTimerCompletion(object timerId)
        {
            SendNotification(StringTable.GetElapsedNotification(), null, (string)timerId);
        }

        private void Suppress(INotification notification)
        {
            _suppressed = true;
        }
        
        private void Release(INotification notification)
        {
            _suppressed = false;
            // The flag is cleared before flushing, so timers that fire from here on send normally.
            ProcessResumedTimers();
        }

        private void ProcessResumedTimers()
        {
            // Walks from last to first, so recorded ids are sent in reverse order; for example, A
            // then B recorded sends B, then A.
            for (var index = _suppressedTimerIds.Count - 1; index >= 0 ; index--)
            {
                var timerId = _suppressedTimerIds[index];
                SendNotification(StringTable.GetRepeatingElapsedNotification(), null, timerId);
            }
            
            // Cleared only after every recorded id has been sent.
            _suppressedTimerIds.Clear();
        }
    }
}
