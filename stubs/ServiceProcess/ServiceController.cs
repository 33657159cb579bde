// Stand-in for System.ServiceProcess.ServiceController (see ServiceProcess.csproj). A service is installed when
// App.config names its image, an assembly and its arguments ("Service:<name>"); Start runs it under mono-service with a lock file, Stop ends
// it, and Status is read from the lock file and the process it names.
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController : IDisposable
    {
        private readonly string name;

        public ServiceController(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// The service's image, as App.config names it beside the program: its assembly, then the arguments it
        /// always gets. A name App.config lacks is not installed.
        /// </summary>
        private string[] Image
        {
            get
            {
                string image = ConfigurationManager.AppSettings["Service:" + name];
                if (string.IsNullOrEmpty(image))
                    throw new InvalidOperationException("Service " + name + " was not found on computer '.'.", new Win32Exception(1060));
                string[] parts = image.Split(' ');
                parts[0] = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, parts[0]);
                return parts;
            }
        }

        private string LockFile
        {
            get { return Path.Combine(Path.GetTempPath(), name + ".lock"); }
        }

        /// <summary>The process named in the lock file, while it runs.</summary>
        private Process Running()
        {
            int pid;
            if (!File.Exists(LockFile) || !int.TryParse(File.ReadAllText(LockFile).Trim(), out pid))
                return null;
            // A process id can be used again after the service ended: the process must be this service's host.
            string commandLine = Path.Combine("/proc", pid.ToString(), "cmdline");
            if (!File.Exists(commandLine) || !File.ReadAllText(commandLine).Contains("-n:" + name))
                return null;
            try
            {
                var process = Process.GetProcessById(pid);
                return process.HasExited ? null : process;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                string[] image = Image;
                return Running() != null ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        public void Start()
        {
            Start(new string[0]);
        }

        /// <summary>Runs the service under mono-service with these arguments, and waits until it has written its lock file.</summary>
        public void Start(string[] args)
        {
            string[] image = Image;
            if (Running() != null)
                throw new InvalidOperationException("An instance of the service is already running.");
            // mono-service will not start while a lock file exists, and a host that ended abruptly leaves its own.
            File.Delete(LockFile);
            string arguments = string.Join(" ", Array.ConvertAll(image.Skip(1).Concat(args).ToArray(), a => "\"" + a + "\""));
            var start = new ProcessStartInfo("mono-service", string.Format("-l:\"{0}\" -n:{1} -d:\"{2}\" \"{3}\" {4}", LockFile, name, Path.GetDirectoryName(image[0]), image[0], arguments))
            {
                UseShellExecute = false,
            };
            Process.Start(start).WaitForExit();
            for (int i = 0; i < 100 && Running() == null; i++)
                Threading.Thread.Sleep(100);
        }

        /// <summary>Asks the service to stop (SIGTERM, as mono-service expects) and waits until its process has ended.</summary>
        public void Stop()
        {
            string[] image = Image;
            var process = Running();
            if (process == null)
                throw new InvalidOperationException("The service has not been started.");
            Process.Start(new ProcessStartInfo("kill", "-TERM " + process.Id) { UseShellExecute = false }).WaitForExit();
            // The host is not a child of this process, so its end is watched for rather than waited on.
            for (int i = 0; i < 200 && Running() != null; i++)
                Threading.Thread.Sleep(100);
        }

        public void Dispose()
        {
        }
    }
}
