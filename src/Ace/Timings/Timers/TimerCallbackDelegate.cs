/*
 * The callback signature for timer firings; it receives the id given when the timer was created.
 */
namespace Ace.Timings.Timers
{
    public delegate void TimerCallbackDelegate(object timerId);
}
