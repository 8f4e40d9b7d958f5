/*
 * Contract for id-keyed counters. It covers registering and removing completion and tick handlers,
 * starting for a relative duration or an absolute window, stopping with or without dropping
 * handlers, and querying existence and start time.
 */
using System;

namespace Ace.Timings.Counters
{
    public interface ICounterManager
    {
        void RegisterCounterUpdate(string timerId, Action onCompletion, Action onTick);
        void UnregisterCounterUpdate(string timerId, Action onCompletion, Action onTick);
        void StartCounterForDuration(string timerId, uint intervalDuration, uint duration);
        void StartCounterForPeriod(string timerId, int startTime, int endTime, uint intervalDuration);
        void StopCounter(string timerId);
        void StopCounterAndUnregisterAllUpdates(string timerId);
        bool DoesTimerExist(string timerId);
        int? GetStartTime(string timerId);
    }
}
