/*
 * Contract for id-keyed timer control: query whether a timer is running, and start or stop timers
 * with a given interval.
 */
namespace Ace.Timings
{
    public interface ITimingBroker
    {
        bool IsRunning(string timerId);
        void Start(string timerId, uint interval);
        void Stop(string timerId);
        void StartTimer(string timerId, uint interval);
        void StopTimer(string timerId);
    }
}
