using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ProjectBase.Configuration;

namespace Workflow.Common.Activities.Hosting
{
    /// <summary>
    /// A workflow service package: a *.xamlx file with the assemblies of its folder. Its name and
    /// version are the workflow identity (WorkflowService.DefinitionIdentity) of the xamlx; its
    /// configuration is the appSettings of an optional Web.config beside it. Serializable, it is
    /// handed to the agent in the pack's AppDomain.
    /// </summary>
    [Serializable]
    public class WorkflowPack
    {
        private static readonly XNamespace ActivitiesNamespace = "http://schemas.microsoft.com/netfx/2009/xaml/activities";

        public string Name { get; private set; }

        public string Version { get; private set; }

        public string XamlxLocation { get; private set; }

        /// <summary>
        /// The folder of the pack's assemblies (the folder of the xamlx).
        /// </summary>
        public string AssemblyPath { get; private set; }

        public GenericConfiguration Configuration { get; private set; }

        /// <summary>
        /// Reads the pack of the given xamlx file. Without a workflow identity, the file name and
        /// version 1.0.0.0 are taken if <paramref name="generateMissingWorkflowIdentity"/> is set;
        /// otherwise the pack has no name and fails <see cref="CheckPack"/>.
        /// </summary>
        public static WorkflowPack Create(FileInfo xamlxFile, bool generateMissingWorkflowIdentity)
        {
            var identity = XDocument.Load(xamlxFile.FullName).Descendants(ActivitiesNamespace + "WorkflowIdentity").FirstOrDefault();
            var pack = new WorkflowPack
                {
                    XamlxLocation = xamlxFile.FullName,
                    AssemblyPath = xamlxFile.DirectoryName
                };
            if (identity != null)
            {
                pack.Name = (string)identity.Attribute("Name");
                pack.Version = (string)identity.Attribute("Version");
            }
            else if (generateMissingWorkflowIdentity)
            {
                pack.Name = Path.GetFileNameWithoutExtension(xamlxFile.Name);
                pack.Version = "1.0.0.0";
            }

            var parameters = new Dictionary();
            var webConfig = Path.Combine(pack.AssemblyPath, "Web.config");
            if (File.Exists(webConfig))
            {
                foreach (var setting in XDocument.Load(webConfig).Descendants("appSettings").Elements("add"))
                {
                    parameters[(string)setting.Attribute("key")] = (string)setting.Attribute("value");
                }
            }
            pack.Configuration = new GenericConfiguration(pack.Name, parameters);
            return pack;
        }

        /// <summary>
        /// Throws <see cref="InvalidOperationException"/> when the pack has no name or no valid
        /// version.
        /// </summary>
        public void CheckPack()
        {
            System.Version version;
            if (string.IsNullOrEmpty(Name))
            {
                throw new InvalidOperationException(string.Format("The workflow '{0}' has no workflow identity.", XamlxLocation));
            }
            if (!System.Version.TryParse(Version, out version))
            {
                throw new InvalidOperationException(string.Format("The workflow '{0}' has no valid version: '{1}'.", XamlxLocation, Version));
            }
        }
    }
}
