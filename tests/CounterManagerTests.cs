/*
 * Tests the counter manager taken from a TestHost's container, so every timer it starts lands in
 * ManualTimers and runs only when a test calls FireAll. xUnit makes a new instance for each test,
 * so each test gets a fresh host and one callback pair under the id "c". The first callback
 * records "done" and the second "tick", so asserts on _calls read which callbacks ran and in what
 * order.
 */
using System.Collections.Generic;
using Ace.Timings.Counters;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Ace.Timings.Tests
{
    public class CounterManagerTests
    {
        private readonly TestHost _host = new TestHost();
        private readonly ICounterManager _counters;
        private readonly List<string> _calls = new List<string>();

        public CounterManagerTests()
        {
            _counters = _host.Application.Provider.GetRequiredService<ICounterManager>();
            _counters.RegisterCounterUpdate("c", () => _calls.Add("done"), () => _calls.Add("tick"));
        }

        [Fact]
        public void CounterForDurationRunsItsCallbacks()
        {
            // The order "done", "tick" follows FireAll, which runs timeouts before intervals;
            // LastTimeout shows the duration of 100 went to SetTimeout.
            _counters.StartCounterForDuration("c", 10, 100);
            _host.Timers.FireAll();

            Assert.Equal(100, _host.Timers.LastTimeout);
            Assert.Equal(new[] { "done", "tick" }, _calls);
        }

        [Theory]
        [InlineData(-1000)]
        [InlineData(0)]
        public void CounterForPeriodRunsOnlyTheRemainingTime(int startOffset)
        {
            var now = TimingUtils.GetTimestamp();
            // Whatever the start, the timeout is the time left until the end, about 1000 ms; the
            // range allows for the clock moving between the two reads. The start time is kept as
            // given, not as now.
            _counters.StartCounterForPeriod("c", now + startOffset, now + 1000, 10);

            Assert.InRange(_host.Timers.LastTimeout, 900, 1000);
            Assert.Equal(now + startOffset, _counters.GetStartTime("c"));
        }

        [Theory]
        [InlineData(-1000, -1000)]
        [InlineData(1000, 2000)]
        [InlineData(-2000, -1000)]
        public void EmptyNotBegunOrPastPeriodCompletesAtOnce(int startOffset, int endOffset)
        {
            var now = TimingUtils.GetTimestamp();
            // The cases are an empty period (start equals end), one that has not begun, and one
            // already past; each gives a single "done" and leaves no timer running.
            _counters.StartCounterForPeriod("c", now + startOffset, now + endOffset, 10);

            Assert.Equal(new[] { "done" }, _calls);
            Assert.Equal(0, _host.Timers.Running);
        }

        [Fact]
        public void InvalidPeriodForAnUnregisteredIdThrows()
        {
            // Start equal to end is the empty-period case, yet for an unregistered id it throws
            // KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => _counters.StartCounterForPeriod("unknown", 10, 10, 10));
        }

        [Fact]
        public void StoppedCounterKeepsItsCallbacksAndStartsAgain()
        {
            _counters.StartCounterForDuration("c", 10, 100);
            _counters.StopCounter("c");

            Assert.Equal(0, _host.Timers.Running);

            // Stopping cleared both timers, but the pair registered in the constructor still runs
            // after the second start.
            _counters.StartCounterForDuration("c", 10, 100);
            _host.Timers.FireAll();

            Assert.Equal(new[] { "done", "tick" }, _calls);
        }

        [Fact]
        public void RestartingACounterStopsItsOldTimers()
        {
            _counters.StartCounterForDuration("c", 10, 100);
            _counters.StartCounterForDuration("c", 10, 100);

            // The second start stops the first pair, so two timers run, not four; Running counts
            // only timers that were not cleared.
            Assert.Equal(2, _host.Timers.Running);
        }

        [Fact]
        public void StopAndUnregisterAllRemovesTheCounter()
        {
            _counters.StartCounterForDuration("c", 10, 100);
            _counters.StopCounterAndUnregisterAllUpdates("c");

            Assert.Equal(0, _host.Timers.Running);
            Assert.False(_counters.DoesTimerExist("c"));
            Assert.Null(_counters.GetStartTime("c"));
        }

        [Fact]
        public void UnregisteringOnePairLeavesTheOthers()
        {
            // Each conversion of a local function gives an equal delegate, since delegates compare
            // by method and target, so the pair passed to UnregisterCounterUpdate equals the
            // registered one.
            void Completion() => _calls.Add("other done");
            void Tick() => _calls.Add("other tick");
            _counters.RegisterCounterUpdate("c", Completion, Tick);
            _counters.UnregisterCounterUpdate("c", Completion, Tick);
            _counters.StartCounterForDuration("c", 10, 100);
            _host.Timers.FireAll();

            Assert.Equal(new[] { "done", "tick" }, _calls);
        }
    }
}
