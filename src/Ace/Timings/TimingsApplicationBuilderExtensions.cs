/*
 * An extension method that adds a configurator to the application builder. The configurator builds
 * the timing service from a new TimingServiceConfiguration through the context's services. It
 * returns the same builder so calls can be chained.
 */
using Ace.Core.Services;
using Ace.Timings.Service;

// ReSharper disable once CheckNamespace
namespace Ace.Timings
{
    public static class TimingsApplicationBuilderExtensions
    {
        public static IApplicationConfigurator ConfigureTimings(
            this IApplicationConfigurator applicationInitialiser)
        {
            applicationInitialiser.AddConfigurator(context =>
            {
                var services = context.Services;
                services.BuildService(new TimingServiceConfiguration());
            });
            return applicationInitialiser;
        }
    }
}
