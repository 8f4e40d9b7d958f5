/*
 * Gives the base ServiceConfiguration its service name and service type name, both taken from
 * StringTable.
 */
using Ace.Core.Services;
using App.Strings;

namespace Ace.Timings.Service
{
    public class TimingServiceConfiguration : ServiceConfiguration
    {
        private const string TimingServiceName = "TimingService";

        protected override string ServiceName => StringTable.GetServiceName();
        
        public TimingServiceConfiguration(): base(null, null)
        {
            // This is the same type name TimingServiceRegistration uses as the alias for
            // TimingService.
            serviceType = StringTable.GetServiceTypeName(); 
        }
    }
}
