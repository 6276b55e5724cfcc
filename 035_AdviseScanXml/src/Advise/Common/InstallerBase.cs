using System.Configuration.Install;
using System.ServiceProcess;

namespace Advise.Common
{
    /// <summary>
    /// Installs a Windows service running as LocalSystem and started automatically, under the
    /// name the subclass gives.
    /// </summary>
    public abstract class InstallerBase : Installer
    {
        protected InstallerBase()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller { ServiceName = ServiceName, DisplayName = ServiceName, StartType = ServiceStartMode.Automatic });
        }

        public abstract string ServiceName { get; }
    }
}
