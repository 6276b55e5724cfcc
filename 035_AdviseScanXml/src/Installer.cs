/*
 * Marks this installer for discovery by the .NET install tooling and overrides the service name it
 * exposes.
 */
using System.ComponentModel;
using Advise.Common;

namespace Advise.ScanXml
{
    [RunInstaller(true)]
    public class Installer : InstallerBase
    {
        public override string ServiceName
        {
            get { return "TORBETOR Xsquare ScanXml Service"; }
        }
    }
}
