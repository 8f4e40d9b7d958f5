using System;

namespace Ace.Timings
{
    /// <summary>
    /// The clock counters are measured on, in milliseconds, the unit the timers take.
    /// </summary>
    public static class TimingUtils
    {
        public static int GetTimestamp()
        {
            return Environment.TickCount;
        }
    }
}
