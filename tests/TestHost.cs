using System.Collections.Generic;
using Ace.Core;
using Ace.Timings.Timers;
using App.Bootstrap;
using App.Strings;
using Microsoft.Extensions.DependencyInjection;

namespace Ace.Timings.Tests
{
    /// <summary>
    /// Plays the host: loads the library through its start over the test's timers, configures the
    /// application and records each elapsed and repeating-elapsed notification as "name type".
    /// </summary>
    internal class TestHost
    {
        public TestHost()
        {
            var services = new ServiceCollection();
            services.AddSingleton<IPlatformTimerProvider>(Timers);
            Application = new Application(services);
            Manifest = TimingsLibrary.Initialise(services, Application);
            Application.Configure();
            Application.AddListener(StringTable.GetElapsedNotification(), n => Received.Add(n.Name + " " + n.Type));
            Application.AddListener(StringTable.GetRepeatingElapsedNotification(), n => Received.Add(n.Name + " " + n.Type));
        }

        public ManualTimers Timers { get; } = new ManualTimers();
        public Application Application { get; }
        public Dictionary<string, object> Manifest { get; }
        public List<string> Received { get; } = new List<string>();

        public void Send(string name, string timerId, object body = null)
        {
            Application.SendNotification(name, body, timerId);
        }
    }
}
