/*
 * Three commands that run workflow activities on transfer job XML files through WorkflowInvoker,
 * with no workflow host, and then exercise the workflows' context objects. ReadJob deserializes a
 * job file, ReadItems turns Key=Value arguments into dictionary items, and GetSourceInfo runs the
 * source activity on a job. ScanFolder and Referencing feed those pieces into each workflow's
 * Context and print the decisions the context makes.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using Advise.Jobs;
using Advise.Jobs.Jobs;
using ProjectBase.Configuration;
using ProjectBase.Utils;
using ReferencingAgent.Workflow;
using ScanFolderAgent.Workflow;
using Stubs.Servers.Metadata;
using Workflow.Common.Activities.Interfaces;

namespace Security.Examples
{
    /// <summary>
    /// Jobs of the workflow activities (005, 024), each run through WorkflowInvoker on a job XML.
    /// </summary>
    public static class WorkflowExamples
    {
        private static TransferJob ReadJob(string path)
        {
            // The file is read as a Job and cast to TransferJob, so any other job kind throws
            // InvalidCastException.
            return (TransferJob)new XmlHelper<Job>().Deserialize(File.ReadAllText(path));
        }

        private static DictionaryItem[] ReadItems(IEnumerable<string> args)
        {
            // Splits at the first '=', so "A=b=c" gives key A and value "b=c"; arguments without
            // '=' are ignored.
            return args.Where(a => a.Contains("="))
                .Select(a => new DictionaryItem { Key = a.Substring(0, a.IndexOf('=')), Value = a.Substring(a.IndexOf('=') + 1) })
                .ToArray();
        }

        private static SourceInfo GetSourceInfo(TransferJob job)
        {
            // Inputs and outputs are matched by argument name: "Job" goes in and "SourceInfo"
            // comes out.
            var outputs = WorkflowInvoker.Invoke(new GetSourceInfoActivity(), new Dictionary<string, object> { { "Job", job } });
            return (SourceInfo)outputs["SourceInfo"];
        }

        /// <summary>
        /// wf-source JOB.xml...: the source kind and path of each transfer job (005 GetSourceInfoActivity).
        /// </summary>
        public static int SourceInfo(string[] args)
        {
            // Each file is handled on its own. An ArgumentException is printed and the loop
            // continues, while other exceptions end the command.
            foreach (var path in args)
            {
                try
                {
                    var info = GetSourceInfo(ReadJob(path));
                    Console.WriteLine("{0}: {1} {2}", Path.GetFileName(path), info.GetType().Name, info.FullPath);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine("{0}: {1}: {2}", Path.GetFileName(path), e.GetType().Name, e.Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// wf-scanfolder JOB.xml [Key=Value...]: the scan-folder workflow's settings, read from the
        /// job dictionary given as Key=Value, and its decisions for the job (005 Configuration, Context).
        /// </summary>
        public static int ScanFolder(string[] args)
        {
            // Every argument after the job file is a setting, and the job path itself has no '='
            // so it is not read as one.
            var configuration = new ScanFolderAgent.Workflow.Configuration(ReadItems(args.Skip(1)));
            var context = new ScanFolderAgent.Workflow.Context { SourceInfo = GetSourceInfo(ReadJob(args[0])), Configuration = configuration };
            Console.WriteLine("Source: {0} {1}", context.SourceInfo.GetType().Name, context.SourceInfo.FullPath);
            Console.WriteLine("Settings: DoneFolder={0}, ErrorFolder={1}, CreateMetadata={2}, AllowGrowing={3}, Xsquare={4} ({5})",
                configuration.DoneFolder, configuration.ErrorFolder, configuration.CreateMetadata, configuration.AllowGrowing,
                configuration.XsquareUri, configuration.XsquareUsername);
            Console.WriteLine("ShouldCreateMetadata: {0}", context.ShouldCreateMetadata);
            if (context.ShouldCreateMetadata)
            {
                // The workflow's part: it creates the metadata job when asked to.
                context.MetadataJob = new CreateMetadataJob();
            }
            Console.WriteLine("ShouldUpdateMetadata: {0}", context.ShouldUpdateMetadata);
            Console.WriteLine("To move or delete: {0}", context.FileOrDirectoryToBeMovedOrDeleted);
            Console.WriteLine("Done folder: {0}; error folder: {1}", context.DoneFolder ?? "(none)", context.ErrorFolder);
            // C# evaluates arguments left to right, so the total is read before UpdateCurrentStep
            // and UpdateTotalStepOnError change the step counts.
            Console.WriteLine("Steps: {0}; after step {1} fails the total is {2}",
                context.GetTotalStep(), context.UpdateCurrentStep(), context.UpdateTotalStepOnError());
            return 0;
        }

        /// <summary>
        /// wf-referencing JOB.xml METADATA_FOLDER [Key=Value...]: the referencing workflow (024) on a
        /// transfer job. A metadata server on the job's loopback URI serves METADATA_FOLDER; Key=Value
        /// are the transfer results (Destination0=..., Status=N, Succeeded=false).
        /// </summary>
        public static int Referencing(string[] args)
        {
            var job = ReadJob(args[0]);
            // Holds the transfer results given as Key=Value; a later value for the same key
            // replaces an earlier one.
            var results = new Dictionary();
            foreach (var item in ReadItems(args.Skip(2)))
            {
                results[item.Key] = item.Value;
            }

            var metadataUri = (Uri)WorkflowInvoker.Invoke(new GetMetadataUriActivity(), new Dictionary<string, object> { { "Job", job } })["MetadataUri"];
            Console.WriteLine("Metadata URI: {0}", metadataUri);
            // The metadata server is started on this machine, so only loopback URIs can be served.
            if (!metadataUri.IsLoopback)
            {
                Console.WriteLine("The example serves metadata on 127.0.0.1 only.");
                return 1;
            }

            // The host's part: the pack's MEF-exported factory gives the workflow extension.
            var container = new CompositionContainer(new TypeCatalog(typeof(WorkflowExtensionFactory)));
            // The factory is configured under the name "ReferencingAgent" with an empty
            // dictionary.
            var extension = container.GetExportedValue<IWorkflowExtensionFactory>().GetExtension(new GenericConfiguration("ReferencingAgent", new Dictionary()));
            var invoker = new WorkflowInvoker(new GetMetadataActivity());
            // The extension is added before Invoke so that GetMetadataActivity can find it while
            // it runs.
            invoker.Extensions.Add(extension);
            DestMetadata metadata;
            // The server listens on the scheme and authority of the URI plus "/", and it is
            // disposed as soon as the metadata has been fetched.
            using (new MetadataHttpServer(metadataUri.GetLeftPart(UriPartial.Authority) + "/", args[1]))
            {
                metadata = (DestMetadata)invoker.Invoke(new Dictionary<string, object> { { "MetadataUri", metadataUri } })["Metadata"];
            }
            Console.WriteLine("Metadata: {0}", new XmlHelper<DestMetadata>().Serialize(metadata, false));

            var dests = (Dest[])WorkflowInvoker.Invoke(new ExtractDestReferencingsActivity(), new Dictionary<string, object> { { "Job", job } })["Dests"];
            var context = new ReferencingAgent.Workflow.Context { MetadataUri = metadataUri, DestMetadata = metadata, Dests = dests, TransferResults = results };
            string status;
            // Status defaults to 0, and Succeeded stays true unless a value that parses as false
            // is given.
            context.CurrentJobInfo.Status = results.TryGetValue("Status", out status) ? int.Parse(status) : 0;
            context.CurrentJobInfo.Succeeded = !results.TryGetValue("Succeeded", out status) || bool.Parse(status);
            for (int i = 0; i < dests.Length; i++)
            {
                var file = dests[i] as DestFile;
                // The extracted dests are paired by index with the job's own list, so the original
                // can be printed beside what is to be performed.
                var original = job.Dests.Dest[i] as DestFile;
                Console.WriteLine("Dest {0} {1} -> {2}: process={3}, to perform [{4}], job now [{5}]", i, file == null ? "" : file.location,
                    context.GetDestinationPath(i) ?? "(no result)", context.CanProcessDest(dests[i]), Describe(file), Describe(original));
            }
            Console.WriteLine("Steps: {0}; final status: {1}", context.GetTotalStep(), context.FinalStatus);
            return 0;
        }

        private static string Describe(DestFile dest)
        {
            // A referencing prints its mode and generation, with "-" for either one that is not
            // specified.
            return dest == null || dest.Referencings == null ? "" : string.Join(", ", dest.Referencings.Select(r =>
                (r.referencingModeSpecified ? r.referencingMode.ToString() : "-") + "/" + (r.generationSpecified ? r.generation.ToString() : "-")));
        }
    }
}
