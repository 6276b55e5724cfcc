/*
 * Reads the app settings, points the |DataDirectory| substitution at the database folder, then
 * builds and starts the user-management server with the two passwords, the session timeout and the
 * authentication mode. It prints the store path and every configured service endpoint. The main
 * thread then blocks on one event, which either Ctrl+C or a line read from input sets, and only
 * then stops the same server it started.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel.Configuration;
using System.Threading;
using Advise.Common.Tools.Logging;
using Authentication.Common;
using UserManagement.Services;

namespace UserManagementServer
{
    /// <summary>
    /// Starts the user-management server with the settings of UserManagementServer.exe.config and
    /// runs it until Enter or Ctrl+C.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var settings = ConfigurationManager.AppSettings;
            // The connection strings name |DataDirectory|users.db; a relative folder is taken from
            // the program's folder.
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings["DatabaseFolder"]);
            Directory.CreateDirectory(folder);
            // Set before the server is built, so a connection string that names |DataDirectory|
            // and is opened afterwards resolves to this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);

            // The timeout uses the invariant culture, so "1.5" means 90 seconds on any machine.
            // The mode text must name an EAuthenticationMode member, or Enum.Parse throws before
            // Start.
            var server = new UserManagement.Services.UserManagementServer(LoggerHelper.Logger,
                settings["AdministratorPassword"], settings["RecoveryUserPassword"],
                TimeSpan.FromMinutes(double.Parse(settings["SessionTimeoutMinutes"], CultureInfo.InvariantCulture)),
                (EAuthenticationMode)Enum.Parse(typeof(EAuthenticationMode), settings["AuthenticationMode"]));
            server.Start();

            Console.WriteLine("User store: " + Path.Combine(folder, "users.db"));
            var services = (ServicesSection)ConfigurationManager.GetSection("system.serviceModel/services");
            foreach (ServiceElement service in services.Services)
            {
                foreach (ServiceEndpointElement endpoint in service.Endpoints)
                {
                    var baseAddress = service.Host.BaseAddresses.Cast<BaseAddressElement>().First().BaseAddress;
                    Console.WriteLine(new Uri(new Uri(baseAddress), endpoint.Address) + "  " + endpoint.Contract);
                }
            }
            Console.WriteLine("Running; Enter or Ctrl+C stops the server.");

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                // Cancelling keeps the process alive, so the code after WaitOne still stops the
                // server.
                e.Cancel = true;
                stop.Set();
            };
            // Without a console (input at its end) only Ctrl+C or a signal stops the server.
            new Thread(() =>
            {
                if (Console.ReadLine() != null)
                {
                    stop.Set();
                }
            }) { IsBackground = true }.Start();
            stop.WaitOne();

            server.Stop();
            Console.WriteLine("Stopped.");
            return 0;
        }
    }
}
