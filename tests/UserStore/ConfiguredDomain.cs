using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;

namespace Security.Tests.UserStore
{
    /// <summary>
    /// Under Mono the test host's AppDomain reads the host's configuration, not
    /// Security.Tests.dll.config, and System.Web reads its sections (membership, roleManager,
    /// profile) only from the configuration of the AppDomain's entry executable. Code that needs
    /// these sections runs in one AppDomain whose entry is an empty executable,
    /// Security.Tests.Host.exe, written beside the tests with Security.Tests.dll.config as its
    /// configuration.
    /// </summary>
    internal static class ConfiguredDomain
    {
        private static readonly Lazy<Runner> Domain = new Lazy<Runner>(() =>
        {
            // CodeBase, not Location: the runner may run a shadow copy of the test assembly.
            var tests = new Uri(typeof(ConfiguredDomain).Assembly.CodeBase).LocalPath;
            var directory = Path.GetDirectoryName(tests);
            var host = Path.Combine(directory, "Security.Tests.Host.exe");
            if (!File.Exists(host))
            {
                var name = new AssemblyName("Security.Tests.Host");
                var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, directory);
                var type = assembly.DefineDynamicModule(name.Name, name.Name + ".exe").DefineType("Host", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
                var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
                main.GetILGenerator().Emit(OpCodes.Ret);
                type.CreateType();
                assembly.SetEntryPoint(main, PEFileKinds.ConsoleApplication);
                assembly.Save(name.Name + ".exe");
            }
            File.Copy(tests + ".config", host + ".config", true);
            var domain = AppDomain.CreateDomain("Security.Tests configured", null, new AppDomainSetup
            {
                ApplicationBase = directory,
                ConfigurationFile = host + ".config"
            });
            domain.ExecuteAssembly(host);
            return (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
        });

        public static void Run(CrossAppDomainDelegate body)
        {
            Domain.Value.Run(body);
        }

        /// <summary>
        /// Runs a test body in the configured domain; a failure comes back as a plain exception
        /// with the original type, message and stack (xunit's assertion exceptions do not cross
        /// AppDomains).
        /// </summary>
        private sealed class Runner : MarshalByRefObject
        {
            public void Run(CrossAppDomainDelegate body)
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    throw new Exception(e.GetType().FullName + ": " + e.Message + Environment.NewLine + e.StackTrace);
                }
            }
        }
    }
}
