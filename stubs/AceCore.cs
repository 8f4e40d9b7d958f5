// Stand-in for the Ace framework's manifests, collections and container: the framework is the
// maker's and not to be had. Only the members this library calls are here.
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace Ace
{
    public enum LifetimeScopeEnum
    {
        ApplicationSingleton
    }
}

namespace Ace.Container
{
    public static class AliasedServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the type, and the alias as a key under which the same instance is found.
        /// ApplicationSingleton, the one scope here, is one instance for the application.
        /// </summary>
        public static void AddAliasedWithLifetime(this IServiceCollection services, Type serviceType,
            Type implementationType, string alias, LifetimeScopeEnum lifetime)
        {
            services.AddSingleton(serviceType, implementationType);
            services.AddKeyedSingleton(typeof(object), alias, (provider, key) => provider.GetRequiredService(serviceType));
        }
    }
}

namespace Ace.Manifests
{
    public class LibraryManifestLibraryProperties
    {
        public LibraryManifestLibraryProperties(string name, string version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; }
        public string Version { get; }
    }
}

namespace Ace.Core.Collections
{
    /// <summary>
    /// A list in which each string stands once, in the order it was first added.
    /// </summary>
    public class UniqueListString
    {
        private readonly List<string> _items = new List<string>();

        public int Count => _items.Count;

        public string this[int index] => _items[index];

        public void Add(string item)
        {
            if (!_items.Contains(item))
            {
                _items.Add(item);
            }
        }

        public void Clear()
        {
            _items.Clear();
        }
    }
}
