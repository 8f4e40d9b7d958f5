/*
 * A marker interface that adds no members to ITimer; it types what CreateRepeatingTimer returns.
 */
namespace Ace.Timings.Timers
{
    public interface IRepeatingTimer : ITimer
    {
    }
}
