using System.Collections.Generic;
using Ace;
using Ace.Core.Services;
using Ace.Timings;
using Ace.Timings.Counters;
using Ace.Timings.Timers;
using Microsoft.Extensions.DependencyInjection;

namespace App.Bootstrap
{
    /// <summary>
    /// The entry the host calls: joins the library to the host's container and application, and
    /// returns the library's manifest.
    /// </summary>
    public static class TimingsLibrary
    {
        public static Dictionary<string, object> Initialise(IServiceCollection services, IApplicationConfigurator application)
        {
            services.RegisterTimingService();
            services.AddSingleton<ITimerFactory, TimerFactory>();
            services.AddSingleton<ICounterManager, CounterManager>();
            application.ConfigureTimings();

            var assembly = typeof(TimingsLibrary).Assembly;
            var assemblyName = assembly.GetName();
            return new ManifestBuilder(assemblyName.Name, assemblyName.Version.ToString(), assembly.GetExportedTypes()).Build();
        }
    }
}
