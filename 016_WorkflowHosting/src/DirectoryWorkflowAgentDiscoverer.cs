using System;
using System.Collections.Generic;
using System.IO;
using Workflow.Common.Activities;
using Workflow.Common.Activities.Hosting;

namespace Workflow.Hosting
{
    /// <summary>
    /// Implements the <see cref="IWorkflowAgentDiscoverer"/> interface by searching all XAML files 
    /// inside the configured diretory.
    /// </summary>
    public sealed class DirectoryWorkflowAgentDiscoverer : IWorkflowAgentDiscoverer
    {
        private readonly string _directoryPath;

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryWorkflowAgentDiscoverer"/> class.
        /// </summary>
        /// <param name="directoryPath">Path to the directory where xamls are located. Can be a local or network path.</param>
        /// <exception cref="System.ArgumentNullException">parameter directoryPath is null.</exception>
        public DirectoryWorkflowAgentDiscoverer(string directoryPath)
        {
            if (directoryPath == null)
            {
                throw new ArgumentNullException("directoryPath");
            }
            _directoryPath = directoryPath;
        }

        /// <summary>
        /// Search all package files inside the directory specified in the constructor and provides
        /// a new <see cref="WorkflowPack"/> instance for each of them.
        /// </summary>
        /// <returns>The collection of new instances found.</returns>
        public IEnumerable<WorkflowPack> GetWorkflowPacks(bool generateMissingWorkflowIdentity)
        {
            // A missing directory yields no packs rather than an error, so the host then starts
            // with no workflows.
            var directoryInfo = new DirectoryInfo(_directoryPath);
            if (directoryInfo.Exists)
            {
                // Searches subfolders too; packs are created lazily, so errors from
                // WorkflowPack.Create surface while the caller enumerates.
                var xamlFiles = directoryInfo.GetFiles("*.xamlx", SearchOption.AllDirectories);
                foreach (var xamlFile in xamlFiles)
                {
                    yield return WorkflowPack.Create(xamlFile, generateMissingWorkflowIdentity);
                }
            }
        }
    }
}
