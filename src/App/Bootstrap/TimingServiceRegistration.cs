/*
 * Registers TimingService in the dependency-injection collection as an application singleton. It
 * is aliased under StringTable's service type name, the same name TimingServiceConfiguration sets
 * as its serviceType.
 */
using Ace;
using Ace.Container;
using Ace.Timings.Service;
using App.Strings;
using Microsoft.Extensions.DependencyInjection;

namespace App.Bootstrap
{
    internal static class TimingServiceRegistration
    {
        internal static void RegisterTimingService(this IServiceCollection services)
        {
            var timingServiceType = typeof(TimingService);
            services.AddAliasedWithLifetime(timingServiceType, timingServiceType, StringTable.GetServiceTypeName(), LifetimeScopeEnum.ApplicationSingleton);
        }
    }
}
