using System;
using System.ComponentModel;
using System.ServiceProcess;
using CommonLibrary;

namespace GeneralLib.Install
{
    /// <summary>A service of this machine's service manager, by name.</summary>
    public class ServiceService
    {
        private readonly string serviceName;

        public ServiceService(string serviceName)
        {
            this.serviceName = serviceName;
        }

        /// <summary>The service's state, with its name in status; Uninstalled when the service manager does not know it, Error when it cannot say.</summary>
        public ServiceState GetStatus(out string status)
        {
            ServiceState state;
            try
            {
                using (var service = new ServiceController(serviceName))
                    state = (ServiceState)Enum.Parse(typeof(ServiceState), service.Status.ToString());
            }
            catch (InvalidOperationException ex) when (ex.InnerException is Win32Exception)
            {
                state = ServiceState.Uninstalled;
            }
            catch (Exception)
            {
                state = ServiceState.Error;
            }
            status = state.ToString();
            return state;
        }
    }

    public static class ServiceManager
    {
        /// <summary>Starts the service on the data folder of this program.</summary>
        public static void StartService(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
                service.Start(new[] { "--data", CommonVariables.DataFolder });
        }

        public static void StopService(string serviceName)
        {
            using (var service = new ServiceController(serviceName))
                service.Stop();
        }
    }
}
