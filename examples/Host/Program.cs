/*
 * Loads the timing library into an application on real-time page timers, prints the manifest it
 * returns, then starts a single and a repeating timer by notification and prints each elapsed
 * notification that comes back. Listeners are added after Configure, and the main thread sleeps so
 * that timer callbacks, which run on other threads, have time to print.
 */
using System;
using System.Linq;
using System.Threading;
using Ace.Core;
using Ace.Core.Notifications;
using Ace.Manifests;
using Ace.Timings.Timers;
using App.Bootstrap;
using App.Strings;
using Microsoft.Extensions.DependencyInjection;
using Page;

namespace Host
{
    /// <summary>
    /// Plays the host: loads the library into its application, starts a single and a repeating
    /// timer by notification, and prints what comes back.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var services = new ServiceCollection();
            // The provider goes into the same collection the library registers into, since
            // Configure later builds the container from it.
            services.AddSingleton<IPlatformTimerProvider, PageTimers>();
            var application = new Application(services);

            var manifest = TimingsLibrary.Initialise(services, application);
            var properties = (LibraryManifestLibraryProperties)manifest[StringTable.GetManifestPropertiesKey()];
            var exports = (Type[])manifest[StringTable.GetManifestExportsKey()];
            Console.WriteLine($"{StringTable.GetManifestTypeKey()}: {manifest[StringTable.GetManifestTypeKey()]}");
            Console.WriteLine($"{StringTable.GetManifestPropertiesKey()}: {properties.Name} {properties.Version}");
            Console.WriteLine($"{StringTable.GetManifestExportsKey()}: {string.Join(", ", exports.Select(type => type.Name))}");

            // Configure must follow Initialise: it builds the provider from the collection and
            // runs the configurators added by then.
            application.Configure();
            application.AddListener(StringTable.GetElapsedNotification(), Print);
            application.AddListener(StringTable.GetRepeatingElapsedNotification(), Print);

            // The body must be a boxed uint, here the delay in milliseconds; the type carries the
            // timer id, which comes back as the type of each elapsed notification.
            application.SendNotification(StringTable.GetStartNotification(), 250u, "single");
            application.SendNotification(StringTable.GetStartRepeatingNotification(), 100u, "repeating");
            // With a 100 ms period the repeating timer elapses about five times in this wait, and
            // the single timer once, at about 250 ms.
            Thread.Sleep(550);
            application.SendNotification(StringTable.GetStopRepeatingNotification(), null, "repeating");
            Console.WriteLine($"{StringTable.GetStopRepeatingNotification()} repeating");
            Thread.Sleep(300);
        }

        private static void Print(INotification notification)
        {
            Console.WriteLine($"{notification.Name} {notification.Type}");
        }
    }
}
