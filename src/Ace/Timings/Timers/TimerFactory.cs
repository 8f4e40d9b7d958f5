/*
 * Builds timers over one shared IPlatformTimerProvider. CreateTimer returns a PlatformTimeout,
 * scheduled through SetTimeout. CreateRepeatingTimer returns a RepeatingPlatformTimer, scheduled
 * through SetInterval.
 */
using App.Bootstrap;

namespace Ace.Timings.Timers
{
    public class TimerFactory : ITimerFactory
    {
        private readonly IPlatformTimerProvider _platformTimerProvider;

        public TimerFactory(IPlatformTimerProvider platformTimerProvider)
        {
            _platformTimerProvider = platformTimerProvider;
        }

        public ITimer CreateTimer(object timerId, TimerCallbackDelegate callback)
        {
            // A null callback yields no timer at all. Every caller shown here passes a method
            // group, which is never null.
            if (callback == null)
            {
                return null;
            }

            return new PlatformTimeout(timerId, callback, _platformTimerProvider);
        }

        public IRepeatingTimer CreateRepeatingTimer(object timerId, TimerCallbackDelegate callback)
        {
            if (callback == null)
            {
                return null;
            }

            return new RepeatingPlatformTimer(timerId, callback, _platformTimerProvider);
        }
    }
}
