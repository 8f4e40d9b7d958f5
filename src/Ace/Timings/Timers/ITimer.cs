/*
 * A disposable timer that is started with a duration and can be stopped.
 */
using System;

namespace Ace.Timings.Timers
{
    public interface ITimer : IDisposable
    {
        void Start(uint duration);
        void Stop();
    }
}
