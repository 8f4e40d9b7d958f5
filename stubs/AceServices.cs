// Stand-in for the Ace framework's notifications, services and host application: the framework is
// the maker's and not to be had. Only the members this library and its host call are here.
using System;
using System.Collections.Generic;
using Ace.Core.Notifications;
using Ace.Core.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Ace.Core.Notifications
{
    public interface INotification
    {
        string Name { get; }
        object Body { get; }
        string Type { get; }
    }

    /// <summary>
    /// Hands each notification to every handler added under its name.
    /// </summary>
    public class NotificationCenter
    {
        private readonly Dictionary<string, List<Action<INotification>>> _handlers = new Dictionary<string, List<Action<INotification>>>();

        public void AddListener(string name, Action<INotification> handler)
        {
            if (!_handlers.TryGetValue(name, out var handlers))
            {
                handlers = new List<Action<INotification>>();
                _handlers[name] = handlers;
            }

            handlers.Add(handler);
        }

        public void Send(string name, object body, string type)
        {
            if (!_handlers.TryGetValue(name, out var handlers))
            {
                return;
            }

            var notification = new Notification(name, body, type);
            foreach (var handler in handlers.ToArray())
            {
                handler(notification);
            }
        }

        private class Notification : INotification
        {
            public Notification(string name, object body, string type)
            {
                Name = name;
                Body = body;
                Type = type;
            }

            public string Name { get; }
            public object Body { get; }
            public string Type { get; }
        }
    }
}

namespace Ace.Core.Services
{
    public interface IApplicationConfigurator
    {
        void AddConfigurator(Action<ConfigurationContext> configurator);
    }

    public class ConfigurationContext
    {
        public ConfigurationContext(ServiceBuilder services)
        {
            Services = services;
        }

        public ServiceBuilder Services { get; }
    }

    public class ServiceBuilder
    {
        private readonly IServiceProvider _provider;
        private readonly NotificationCenter _notifications;

        public ServiceBuilder(IServiceProvider provider, NotificationCenter notifications)
        {
            _provider = provider;
            _notifications = notifications;
        }

        /// <summary>
        /// Takes the service registered under the configuration's alias, names it and joins it to
        /// the notifications.
        /// </summary>
        public BaseService BuildService(ServiceConfiguration configuration)
        {
            var service = (BaseService)_provider.GetRequiredKeyedService(typeof(object), configuration.serviceType);
            service.Join(configuration.ServiceName, _notifications);
            return service;
        }
    }

    public class ServiceConfiguration
    {
        private readonly string _serviceName;
        protected internal string serviceType;

        public ServiceConfiguration(string serviceName, string serviceType)
        {
            _serviceName = serviceName;
            this.serviceType = serviceType;
        }

        protected internal virtual string ServiceName => _serviceName;
    }

    public abstract class BaseService
    {
        private NotificationCenter _notifications;

        protected BaseService(string name, NotificationCenter notifications)
        {
            Name = name;
            _notifications = notifications;
        }

        public string Name { get; private set; }

        protected abstract void SetNotificationMap();

        internal void Join(string name, NotificationCenter notifications)
        {
            Name = name;
            _notifications = notifications;
            SetNotificationMap();
        }

        protected void AddNotification(string name, Action<INotification> handler)
        {
            _notifications.AddListener(name, handler);
        }

        protected void SendNotification(string name, object body, string type)
        {
            _notifications.Send(name, body, type);
        }
    }
}

namespace Ace.Core
{
    /// <summary>
    /// The host's application: configuring it builds the container and runs each configurator.
    /// </summary>
    public class Application : IApplicationConfigurator
    {
        private readonly IServiceCollection _services;
        private readonly List<Action<ConfigurationContext>> _configurators = new List<Action<ConfigurationContext>>();
        private readonly NotificationCenter _notifications = new NotificationCenter();

        public Application(IServiceCollection services)
        {
            _services = services;
        }

        public IServiceProvider Provider { get; private set; }

        public void AddConfigurator(Action<ConfigurationContext> configurator)
        {
            _configurators.Add(configurator);
        }

        public void Configure()
        {
            Provider = _services.BuildServiceProvider();
            var context = new ConfigurationContext(new ServiceBuilder(Provider, _notifications));
            foreach (var configurator in _configurators)
            {
                configurator(context);
            }
        }

        public void SendNotification(string name, object body, string type)
        {
            _notifications.Send(name, body, type);
        }

        public void AddListener(string name, Action<INotification> handler)
        {
            _notifications.AddListener(name, handler);
        }
    }
}
