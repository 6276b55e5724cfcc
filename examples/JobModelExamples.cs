/*
 * Runs the job-model classes on local files and prints what they produce. Notifications splits a
 * key=value file into blocks, turns each block into Entry records and lets Info choose the reader:
 * JobInfo, JobProcessorInfo or a plain DictionaryInfo. JobXml and JobConvert share ReadJobs, which
 * detects a V1 job list by its root name and otherwise parses the whole text as one job. They also
 * share Describe, which appends the details of related, update and V1 jobs. JobMerge hands jobs,
 * sources or profiles to JobMergerWrapper, and JobProperties replays save, delete and get lines
 * against a PropertyService backed by an in-memory store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Advise.Core.XmlInterfaces;
using Advise.JobNotification;
using Advise.Jobs;
using Advise.Jobs.Internal.V1;
using Advise.Jobs.Internal.Wrapping;
using Advise.Jobs.Internal.Wrapping.Convertion;
using Advise.Jobs.Internal.Wrapping.Utils;
using Advise.Jobs.Internal.Wrapping.Wrappers;
using Advise.Jobs.Jobs;
using Advise.Jobs.Wrapping.V2;
using ProjectBase.Tools.Logging;
using ProjectBase.Utils;
using Stubs.Servers.PropertyStore;
using torbetor.services.notification;

namespace Security.Examples
{
    /// <summary>
    /// Jobs of the job model: notifications (014), job XML (015) and job properties (019).
    /// </summary>
    public static class JobModelExamples
    {
        /// <summary>Writes the log entries to the standard error.</summary>
        internal class ConsoleLogger : Logger
        {
            /// <summary>
            /// Writes to standard error, so log lines stay apart from the results on standard
            /// output.
            /// </summary>
            protected override void WriteToLog(LogEntry entry)
            {
                Console.Error.WriteLine("[{0}] {1}", entry.Severity, entry.Message);
            }
        }

        /// <summary>
        /// notifications FILE: key=value lines, one notification per block (blocks separated by
        /// blank lines, '#' starts a comment); each is classified and parsed.
        /// </summary>
        public static int Notifications(string[] args)
        {
            var logger = new ConsoleLogger();
            // Carriage returns are removed first so that CRLF files also split on the blank-line
            // separator; three newlines in a row leave a block that starts with an empty line, and
            // the '=' test below drops that line.
            var blocks = File.ReadAllText(args[0]).Replace("\r", "").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var block in blocks)
            {
                // Keeps lines that contain '=' and don't start with '#'; the key is the text
                // before the first '=' and the value is everything after it, so "a=b=c" gives key
                // "a" and value "b=c", with any spaces kept.
                Entry[] entries = block.Split('\n').Where(l => l.Contains("=") && !l.StartsWith("#"))
                    .Select(l => new Entry { Key = l.Substring(0, l.IndexOf('=')), Value = l.Substring(l.IndexOf('=') + 1) }).ToArray();
                // A block of only comments, or of lines without '=', is skipped.
                if (entries.Length == 0)
                {
                    continue;
                }
                // The cast to object lets '??' pair the result with the string "none" when it is
                // null.
                Console.WriteLine("Notification type: {0}", (object)Info.GetNotificationType(entries) ?? "none");
                // Job keys are tried before processor keys; a block that matches neither is
                // printed key by key through DictionaryInfo.
                if (Info.IsType(entries, typeof(EJobKey)))
                {
                    var job = new JobInfo(entries, logger);
                    Console.WriteLine("  Job {0} ({1}): state {2}, status {3}, {4}% done, source '{5}', started {6}",
                        job.AdviseJobId, job.JobIdFromXml, job.State, job.StatusCode, job.PercentCompleted, job.SourceClipName, job.StartTime);
                    foreach (var target in job.Targets)
                    {
                        Console.WriteLine("  Target {0}: {1} -> {2}, {3}% done, status {4}",
                            target.ID, target.State, target.Destination, target.PercentCompleted, target.StatusCode);
                    }
                }
                else if (Info.IsType(entries, typeof(EJobProcessorKey)))
                {
                    var processor = new JobProcessorInfo(entries, logger);
                    Console.WriteLine("  Processor {0} on {1}: {2}, jobs at {3}, max {4} jobs, version {5}",
                        processor.Name, processor.MachineName, processor.Notification, processor.JobEndpoint, processor.MaxNbJobs, processor.Version);
                }
                else
                {
                    var raw = new DictionaryInfo(entries, logger);
                    foreach (var pair in raw.Infos)
                    {
                        Console.WriteLine("  {0} = {1}", pair.Key, pair.Value);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// job-xml FILE: reads a V1 or V2 job, or a V1 job list, and writes each job back.
        /// </summary>
        public static int JobXml(string[] args)
        {
            var helper = new XmlJobHelper();
            // Each job is printed with its type, id and extra details, then serialized back to XML
            // by the same helper.
            foreach (var job in ReadJobs(helper, args[0]))
            {
                Console.WriteLine("{0} '{1}' ({2}){3}", job.GetType().Name, job.XmlId, job.JobType, Describe(job));
                Console.WriteLine(helper.CreateXmlFromJob(job));
            }
            return 0;
        }

        /// <summary>
        /// The job of a job file, or the jobs of a V1 job list.
        /// </summary>
        private static IXmlJob[] ReadJobs(XmlJobHelper helper, string path)
        {
            string xml = File.ReadAllText(path);
            // Uses a plain substring search, so a file that contains the list's root name anywhere
            // is read as a V1 job list; any other file is passed whole to CreateJobFromString.
            return xml.Contains("TORBETOR_XFile_Job_List")
                ? new V1JobList(new XmlHelper<TORBETOR_XFile_Job_List>().Deserialize(xml)).JobDtos
                : new[] { helper.CreateJobFromString(xml) };
        }

        /// <summary>
        /// Builds a suffix of the optional details that apply to the job, or an empty string when
        /// none apply. The related-job id comes from IV1RelatedJob, or from IXmlRelatedJob only
        /// when the job is not a V1JobWrapper; a V2 job with RelatedJobId 42 gives ", acts on job
        /// 42". The destination parts appear only for V1 jobs, and only when non-null.
        /// </summary>
        private static string Describe(IXmlJob job)
        {
            var related = job as IV1RelatedJob;
            var v1 = job as V1JobWrapper;
            var update = job as IXmlUpdateJobWrapper;
            return (related != null ? ", acts on job " + related.RelatedJobId : "")
                + (job is IXmlRelatedJob && v1 == null ? ", acts on job " + ((IXmlRelatedJob)job).RelatedJobId : "")
                + (update != null ? ", train out " + update.JobTrainOutTC + " " + update.JobTrainOutDTC : "")
                + (v1 != null && v1.DestFile != null ? ", to file " + v1.DestFile : "")
                + (v1 != null && v1.DestAvidTM != null ? ", to Avid " + v1.DestAvidTM : "");
        }

        /// <summary>
        /// job-convert FILE: converts the V1 jobs of FILE (a job or a job list) to V2 and writes
        /// the V2 XML.
        /// </summary>
        public static int JobConvert(string[] args)
        {
            var helper = new XmlJobHelper();
            // Conversion messages are logged to standard error through ConsoleLogger.
            var converter = new V1ToV2Converter(new ConsoleLogger());
            int result = 0;
            // OfType skips every job that is not a V1JobWrapper, so an input with only V2 jobs
            // prints nothing and returns 0.
            foreach (var v1Job in ReadJobs(helper, args[0]).OfType<V1JobWrapper>())
            {
                // A failed conversion is printed and the loop goes on to the next job; the exit
                // code becomes 1 if any job failed.
                try
                {
                    JobWrapper v2Job = converter.CreateV2JobFromV1Job(v1Job);
                    Console.WriteLine("{0} '{1}' ({2}){3}", v2Job.GetType().Name, v2Job.XmlId, v2Job.JobType, Describe(v2Job));
                    Console.WriteLine(helper.CreateXmlFromJob(v2Job));
                }
                catch (Advise.Core.Exceptions.V1ToV2ConversionException e)
                {
                    Console.WriteLine("Conversion of '{0}' failed: {1}", v1Job.XmlId, e.Message);
                    result = 1;
                }
            }
            return result;
        }

        /// <summary>
        /// job-merge job JOB PROFILE | source JOB1 JOB2 | profiles PROFILE TEMPLATE [stop]:
        /// completes the first with the second; with "stop", elements of different types are not
        /// merged.
        /// </summary>
        public static int JobMerge(string[] args)
        {
            var helper = new XmlJobHelper();
            var profiles = new XmlHelper<JobProfile>();
            var merger = new JobMergerWrapper();
            // The "stop" flag is read from the fourth argument in every mode.
            bool stop = args.Length > 3 && args[3] == "stop";
            // Runs for each pair of different types the merger reports, prints it, and sets
            // StopMerge from the "stop" flag.
            merger.UnmergeableTypesDetected += (s, e) =>
            {
                Console.WriteLine("Different types: {0} into {1}{2}", e.SourceType.Name, e.DestinationType.Name, stop ? ", merge stopped" : "");
                e.StopMerge = stop;
            };
            switch (args[0])
            {
                case "job":
                    var job = helper.CreateJobFromString(File.ReadAllText(args[1]));
                    // The job object itself is printed after the merge, so the output shows
                    // whatever the merge wrote into it.
                    merger.Merge(job, new JobProfileWrapper(profiles.Deserialize(File.ReadAllText(args[2]))));
                    Console.WriteLine(helper.CreateXmlFromJob(job));
                    break;
                case "source":
                    // Both files must hold transfer jobs; any other job type throws at one of the
                    // casts.
                    var first = (TransferJob)(Job)(JobWrapper)helper.CreateJobFromString(File.ReadAllText(args[1]));
                    var second = (TransferJob)(Job)(JobWrapper)helper.CreateJobFromString(File.ReadAllText(args[2]));
                    // The second job's source is merged into the first's, and only the first
                    // source is printed.
                    merger.Merge(new SourceWrapper(first.Source), new SourceWrapper(second.Source));
                    Console.WriteLine(new XmlHelper<SourceAbstract>().Serialize(first.Source, true));
                    break;
                case "profiles":
                    var profile = profiles.Deserialize(File.ReadAllText(args[1]));
                    // The first profile is merged with the template profile and then printed.
                    merger.MergeProfiles(new JobProfileWrapper(profile), new JobProfileWrapper(profiles.Deserialize(File.ReadAllText(args[2]))));
                    Console.WriteLine(profiles.Serialize(profile, true));
                    break;
                // An unknown mode prints the usage and returns 1.
                default:
                    Console.WriteLine("job-merge job|source|profiles FILE FILE [stop]");
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// job-properties FILE: runs the lines of FILE ("save FK name=value ...", "delete FK name
        /// ...", "get FK") against a PropertyService over an in-memory property store.
        /// </summary>
        public static int JobProperties(string[] args)
        {
            // The service wraps a new in-memory store, so properties last only for this run.
            var service = new Advise.PropertyService.PropertyService(new InMemoryPropertyService());
            foreach (var line in File.ReadAllLines(args[0]).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                // Words are split on single spaces; the second word must be a numeric FK, or
                // long.Parse throws.
                string[] words = line.Split(' ');
                long fk = long.Parse(words[1]);
                // Each remaining word becomes a property of that FK: "name=value" sets both, a
                // bare "name" leaves Value null (the form used on delete lines), and "a=b=c" gives
                // name "a" and value "b=c".
                Property[] properties = words.Skip(2).Select(w => new Property { FK = fk, Name = w.Split('=')[0], Value = w.Contains("=") ? w.Substring(w.IndexOf('=') + 1) : null }).ToArray();
                Console.WriteLine("> " + line);
                if (words[0] == "save")
                {
                    // Save, delete and get all use the same entity type.
                    service.SaveProperties(EntityType.eEntityXmlValueType, properties);
                }
                else if (words[0] == "delete")
                {
                    service.DeleteProperties(EntityType.eEntityXmlValueType, properties);
                }
                else
                {
                    foreach (var p in service.GetProperties(EntityType.eEntityXmlValueType, fk))
                    {
                        Console.WriteLine("  {0}: {1} = {2}", p.FK, p.Name, p.Value);
                    }
                }
            }
            return 0;
        }
    }
}
