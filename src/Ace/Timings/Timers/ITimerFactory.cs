/*
 * Creates one-shot and repeating timers, each bound to an id and a callback that receives that id.
 */
namespace Ace.Timings.Timers
{
    public interface ITimerFactory
    {
        ITimer CreateTimer(object timerId, TimerCallbackDelegate callback);
        IRepeatingTimer CreateRepeatingTimer(object timerId, TimerCallbackDelegate callback);
    }
}
