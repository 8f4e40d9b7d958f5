/*
 * An abstraction over platform interval and timeout scheduling. Each Set call returns an integer
 * handle that the matching Clear call cancels.
 */
using System;

namespace Ace.Timings.Timers
{
    public interface IPlatformTimerProvider
    {
        int SetInterval(Action callback, int milliseconds);
        void ClearInterval(int intervalID);
        
        int SetTimeout(Action callback, int milliseconds);
        void ClearTimeout(int timeoutID);
    }
}
