/*
 * Command-line subcommands that each run one part of the shared library end to end: WCF hosting
 * and behaviors, connection retries, duplex notification lists, folder scanning, LINQ expression
 * helpers, logging, and metadata XML round trips. Each one reads its arguments by position without
 * checking them, so a missing or non-numeric argument throws, and each returns 0 when it succeeds.
 * The nested ConsoleLogger, FileSink and Receiver, along with the service types at the end, are
 * the pieces these commands plug into the library.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using ProjectBase.Data.Extension;
using ProjectBase.IO;
using ProjectBase.Tools.Logging;
using ProjectBase.Utils;
using ProjectBase.WCF;
using ProjectBase.WCF.Behavior;
using ProjectBase.WCF.Client;
using ProjectBase.WCF.Duplex;
using ProjectBase.WCF.Duplex.Notification;
using ProjectBase.WCF.Error;

namespace Security.Examples
{
    /// <summary>
    /// Subcommands for the ProjectBase jobs (033, 017, 001, 036).
    /// </summary>
    public static class BaseExamples
    {
        /// <summary>serverbase PORT WORD...: hosts a singleton word counter with ServerBase&lt;T&gt; and counts the words through a client.</summary>
        public static int ServerBase(string[] args)
        {
            // WordCounter is a single-instance service, so one object serves every call and the
            // counts build up; the client must use the same binding and address.
            var server = new ServerBase<WordCounter>(new ConsoleLogger(), new WordCounter(), new Uri("http://127.0.0.1:" + args[0] + "/"));
            server.Start();
            try
            {
                var factory = new ChannelFactory<IWordCounter>(new BasicHttpBinding(), "http://127.0.0.1:" + args[0] + "/");
                IWordCounter client = factory.CreateChannel();
                // Every argument after the port is a word; for the words a b a this prints 1, 1
                // and then 2.
                foreach (string word in args.Skip(1))
                {
                    Console.WriteLine(word + ": seen " + client.Count(word) + " time(s)");
                }
                factory.Close();
            }
            finally
            {
                // Stopped in finally so that the listener is closed even when a call throws.
                server.Stop();
            }
            // Shows whether ServerBase still holds the service object once it has stopped.
            Console.WriteLine("Service after Stop: " + (server.Service == null ? "null" : "set"));
            return 0;
        }

        /// <summary>
        /// wcfbehaviors PORT METADATA_FOLDER XML_FILE XPATH: a service whose endpoint comes from
        /// App.config (with the XmlNodeParameter behavior extension), with DispatchMessageInspector,
        /// FaultBehavior and the metadata endpoint; counts XPATH matches in XML_FILE, sends a bad
        /// XPath to get a fault, then downloads the metadata files.
        /// </summary>
        public static int WcfBehaviors(string[] args)
        {
            string baseAddress = "http://127.0.0.1:" + args[0] + "/";
            // Hosting an object instance requires InstanceContextMode.Single, which
            // XmlQueryService declares; no endpoint is added in code, so it comes from App.config.
            var host = new ServiceHost(new XmlQueryService(), new Uri(baseAddress));
            var inspector = new DispatchMessageInspector();
            inspector.AfterReceiveRequestEvent += (s, e) => Console.WriteLine("  inspector, request: " + e.Args.Headers.To + " " + e.Args.Headers.Action);
            inspector.BeforeSendReplyEvent += (s, e) => Console.WriteLine("  inspector, reply" + (e.Args.IsFault ? " (fault)" : ""));
            // Behaviors take effect when the host opens, so they must be added before Open.
            host.Description.Behaviors.Add(inspector);
            host.Description.Behaviors.Add(new FaultBehavior());
            // The metadata endpoint serves the files of METADATA_FOLDER; the GET requests below
            // ask for them by name and extension.
            MetadataServiceHelper.AddMetadaEndpoint(host, args[1]);
            host.Open();
            try
            {
                // Lists the behaviors on the configured endpoints, to show the one added through
                // the configuration extension.
                Console.WriteLine("Endpoint behaviors from configuration: " + string.Join(", ", host.Description.Endpoints.SelectMany(ep => ep.Behaviors).Select(b => b.GetType().Name)));
                // The svc relative address has to match the address of the endpoint in App.config.
                var factory = new ChannelFactory<IXmlQuery>(new BasicHttpBinding(), baseAddress + "svc");
                IXmlQuery client = factory.CreateChannel();
                var document = new XmlDocument();
                document.Load(args[2]);
                // The whole root element is sent as the parameter, and the service counts the
                // matches in that element.
                Console.WriteLine("Matches of " + args[3] + ": " + client.CountMatches(document.DocumentElement, args[3]));
                try
                {
                    // The text (( is not a valid XPath, so the service throws; the catch relies on
                    // FaultBehavior turning that error into FaultException<Fault>.
                    client.CountMatches(document.DocumentElement, "((");
                }
                catch (FaultException<Fault> fault)
                {
                    Console.WriteLine("Fault received: " + fault.Detail.Message);
                }
                factory.Close();

                using (var web = new WebClient())
                {
                    // Sorted so that the output order does not depend on the order
                    // Directory.GetFiles returns.
                    foreach (string file in Directory.GetFiles(args[1]).OrderBy(f => f))
                    {
                        // For example, schema.v2.xsd is requested with name=schema.v2 and
                        // extension=xsd; a file without an extension gets an empty extension.
                        string url = baseAddress + "metadata/GetMetadata?name=" + Path.GetFileNameWithoutExtension(file) + "&extension=" + Path.GetExtension(file).TrimStart('.');
                        Console.WriteLine("GET " + url);
                        Console.WriteLine(web.DownloadString(url));
                    }
                    try
                    {
                        // Requests the XML_FILE name one level above the metadata folder and
                        // expects an HTTP error; if the request succeeds, nothing is printed.
                        web.DownloadString(baseAddress + "metadata/GetMetadata?name=../" + Path.GetFileNameWithoutExtension(args[2]) + "&extension=xml");
                    }
                    catch (WebException e)
                    {
                        Console.WriteLine("GET outside the folder: " + ((HttpWebResponse)e.Response).StatusCode);
                    }
                }
            }
            finally
            {
                // Closed in finally so that the port is released whatever happens in the calls.
                host.Close();
            }
            return 0;
        }

        /// <summary>connectiontester PORT SECONDS: starts the service after SECONDS while a ConnectionTester retries the client call.</summary>
        public static int ConnectionTester(string[] args)
        {
            string address = "http://127.0.0.1:" + args[0] + "/";
            ServerBase<WordCounter> server = null;
            // Fires once, on a thread-pool thread, after SECONDS times 1000 ms, because the period
            // is Timeout.Infinite.
            var starter = new Timer(_ =>
            {
                server = new ServerBase<WordCounter>(new ConsoleLogger(), new WordCounter(), new Uri(address));
                server.Start();
            }, null, int.Parse(args[1]) * 1000, Timeout.Infinite);
            var watch = Stopwatch.StartNew();
            int attempts = 0;
            // A single factory, with a new channel for each attempt, so a failed channel is never
            // reused.
            var factory = new ChannelFactory<IWordCounter>(new BasicHttpBinding(), address);
            // The first delegate is the call to retry, counting and timing each try; the second
            // receives exceptions and prints them as unexpected.
            using (var tester = new ProjectBase.WCF.Client.ConnectionTester(() =>
            {
                attempts++;
                Console.WriteLine("attempt " + attempts + " at " + watch.Elapsed.TotalSeconds.ToString("0.0") + " s");
                factory.CreateChannel().Count("ping");
            }, ex => Console.WriteLine("unexpected: " + ex.Message)))
            {
                // Blocks here while the tester retries; the count printed next shows how many
                // tries it took before the service answered.
                tester.Wait();
            }
            Console.WriteLine("Connected after " + attempts + " attempt(s), " + watch.Elapsed.TotalSeconds.ToString("0.0") + " s");
            starter.Dispose();
            // A call can only succeed once the timer callback has started the server, so server
            // has been set by this point.
            server.Stop();
            return 0;
        }

        /// <summary>clientlist PORT MESSAGE...: two duplex clients subscribe over NetTcp; each MESSAGE is pushed to the channels kept in ClientList; client B leaves half-way.</summary>
        public static int ClientList(string[] args)
        {
            // NetTcp with no security on both the host and the clients; the two sides have to
            // agree.
            string address = "net.tcp://127.0.0.1:" + args[0] + "/notify";
            var hub = new NotificationHub();
            // The hub object is hosted as the service instance, which fits its
            // InstanceContextMode.Single.
            var host = new ServiceHost(hub);
            host.AddServiceEndpoint(typeof(INotificationService), new NetTcpBinding(SecurityMode.None), address);
            host.Open();
            var received = new Dictionary<string, List<string>>();
            var channels = new Dictionary<string, INotificationService>();
            foreach (string name in new[] { "A", "B" })
            {
                var list = received[name] = new List<string>();
                // The InstanceContext routes the server's callbacks to a Receiver that fills this
                // client's list.
                var factory = new DuplexChannelFactory<INotificationService>(new InstanceContext(new Receiver(list)), new NetTcpBinding(SecurityMode.None), address);
                channels[name] = factory.CreateChannel();
                // Each channel has its own NetTcp session, so A and B are stored under different
                // session ids.
                channels[name].SubscribeToNotifications();
            }
            string[] messages = args.Skip(1).ToArray();
            for (int i = 0; i < messages.Length; i++)
            {
                // With 5 messages, (5+1)/2 = 3, so B leaves before the fourth message; with a
                // single message the index never reaches 1, so B stays subscribed.
                if (i == (messages.Length + 1) / 2)
                {
                    channels["B"].UnsubscribeToNotifications();
                    Console.WriteLine("B unsubscribed");
                }
                // Publish returns how many callback channels it pushed the message to.
                Console.WriteLine("push '" + messages[i] + "' to " + hub.Publish(messages[i]) + " client(s)");
            }
            // Gives the callbacks time to arrive before the lists are read.
            Thread.Sleep(500);
            foreach (var pair in received)
            {
                // Uses the same lock object as Receiver, so the read cannot overlap an Add from a
                // callback.
                lock (pair.Value)
                {
                    Console.WriteLine(pair.Key + " received: " + string.Join(", ", pair.Value));
                }
                ((IClientChannel)channels[pair.Key]).Abort();
            }
            host.Close();
            return 0;
        }

        /// <summary>folderscan FOLDER SECONDS [PATTERN] [DELAY]: reports new, finished and removed files of FOLDER for SECONDS.</summary>
        public static int FolderScan(string[] args)
        {
            // The pattern defaults to * and DELAY to 0, and the console logger prints only
            // warnings and above.
            var scan = new FolderScan(args[0], new[] { args.Length > 2 ? args[2] : "*" }, null, null, null,
                new ConsoleLogger { SeverityThreshold = LogSeverity.Warning }, false, args.Length > 3 ? int.Parse(args[3]) : 0);
            var watch = Stopwatch.StartNew();
            // Prefixes each line with the elapsed seconds padded to five characters, for example
            // 2.5 s  new file: a.txt.
            Action<string, string> print = (what, name) => Console.WriteLine(watch.Elapsed.TotalSeconds.ToString("0.0").PadLeft(5) + " s  " + what + ": " + name);
            scan.NewFileScanned += (s, e) => print("new file", e.Args.Name);
            // The size is read when the event is handled, that is, once the scan reports that the
            // file has stopped growing.
            scan.NewFileNotGrowingScanned += (s, e) => print("file complete", e.Args.Name + " (" + new FileInfo(e.Args.FullName).Length + " bytes)");
            scan.FileRemoved += (s, e) => print("file removed", e.Args.Name);
            scan.NewDirectoryScanned += (s, e) => print("new folder", e.Args.Name);
            scan.DirectoryRemoved += (s, e) => print("folder removed", e.Args.Name);
            scan.OnException += (s, e) => print("error", e.Args.Message);
            scan.Start();
            // Scans for SECONDS, then stops.
            Thread.Sleep(int.Parse(args[1]) * 1000);
            scan.Stop();
            return 0;
        }

        /// <summary>linq CSV PROPERTY asc|desc INDEX CITY...: orders the rows of CSV (Name,City,Age) by a property named at run time, with the other helpers of Data/Extension.</summary>
        public static int Linq(string[] args)
        {
            // Skips the header line and blank lines, then splits on commas with no quoting, so a
            // row such as Ann,Paris,31 becomes Name Ann, City Paris and Age 31, and a non-numeric
            // age throws FormatException.
            List<Person> people = File.ReadAllLines(args[0]).Skip(1).Where(l => l.Trim().Length > 0)
                .Select(l => l.Split(',')).Select(c => new Person { Name = c[0], City = c[1], Age = int.Parse(c[2]) }).ToList();
            ParameterExpression p = Expression.Parameter(typeof(Person), "p");
            // The property is chosen at run time; a name that Person does not have makes
            // Expression.Property throw ArgumentException.
            LambdaExpression key = Expression.Lambda(Expression.Property(p, args[1]), p);
            // Only the exact text asc sorts ascending; any other value sorts descending.
            var ordered = (IOrderedQueryable<Person>)people.AsQueryable().OrderBy(key, args[2] == "asc");
            // Name is added, ascending, as the second key to break ties.
            Console.WriteLine("Ordered by " + args[1] + " " + args[2] + ", then Name: " + string.Join(", ", ordered.ThenBy((Expression<Func<Person, string>>)(x => x.Name), true).Select(x => x.Name + "/" + x.City + "/" + x.Age)));
            string[] cities = args.Skip(4).ToArray();
            // Both filters take the same city list, so together they split the people into two
            // groups.
            Console.WriteLine("WhereIn City " + string.Join("|", cities) + ": " + string.Join(", ", people.AsQueryable().WhereIn(x => x.City, cities).Select(x => x.Name)));
            Console.WriteLine("WhereNotIn City " + string.Join("|", cities) + ": " + string.Join(", ", people.AsQueryable().WhereNotIn(x => x.City, cities).Select(x => x.Name)));
            // Each row is an object of a type built at run time; the loop below reads its public
            // fields by reflection to print them.
            foreach (object row in people.AsQueryable().SelectDynamic(new[] { "Name", "Age" }))
            {
                Console.WriteLine("SelectDynamic: " + string.Join(" ", row.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(row))));
            }
            List<string> names = people.Select(x => x.Name).ToList();
            // The index comes from INDEX; an index out of range throws when the compiled lambda
            // runs, not when the expression is built.
            Expression elementAt = ReflectionExtensions.ElementAt(Expression.Constant(names), Expression.Constant(int.Parse(args[3])));
            Console.WriteLine("ElementAt(" + args[3] + ") of the names: " + Expression.Lambda<Func<string>>(elementAt).Compile()());
            Expression any = ReflectionExtensions.Any(Expression.Constant(people), (Expression<Func<Person, bool>>)(x => x.Name.StartsWith("A")));
            Console.WriteLine("Any name starting with A: " + Expression.Lambda<Func<bool>>(any).Compile()());
            Expression<Func<Person, int>> outer = x => x.Age;
            // Checks the same body twice: once against its own parameter x and once against a new
            // y parameter that the body never uses.
            Console.WriteLine("x.Age uses only the parameters of (x => ...): " + new ParameterExpressionChecker(outer.Parameters).CheckAllParametersDefined(outer.Body)
                + "; of (y => ...): " + new ParameterExpressionChecker(new[] { Expression.Parameter(typeof(Person), "y") }).CheckAllParametersDefined(outer.Body));
            // The result is printed between quotes, so an empty string shows as ''.
            Expression text = ReflectionExtensions.ToStringOrEmpty(Expression.Constant(null), null);
            Console.WriteLine("ToStringOrEmpty(null): '" + Expression.Lambda<Func<string>>(text).Compile()() + "'");
            return 0;
        }

        /// <summary>logging MESSAGE: writes MESSAGE at each severity through 001's LoggerHelper (files from App.config) and through 017's LoggingManager.</summary>
        public static int Logging(string[] args)
        {
            string message = string.Join(" ", args);
            CompositeLogger logger = Advise.Common.Tools.Logging.LoggerHelper.Logger;
            logger.LogDebug(message);
            logger.LogInfo(message);
            logger.LogWarning(message);
            logger.LogError(message);
            // The logs folder must already exist, because File.AppendAllText does not create
            // folders; lines also pile up across runs.
            string sinkPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", "torbetor.log");
            TORBETOR.Logging.LoggingManager.Instance.Initialize(new FileSink(sinkPath));
            TORBETOR.Logging.LoggingManager.Instance.AddLog(TORBETOR.Logging.LoggingLevel.Warning, message);
            // Initializing with null turns logging off, so the Error entry below is not expected
            // in the file.
            TORBETOR.Logging.LoggingManager.Instance.Initialize(null);
            TORBETOR.Logging.LoggingManager.Instance.AddLog(TORBETOR.Logging.LoggingLevel.Error, "not written: logging is off");
            // Prints the file of each file logger configured in App.config, then the sink file;
            // any file that was never written makes ReadAllText throw.
            foreach (var file in logger.Loggers.Values.OfType<FileLogger>().Select(l => l.FileName).Concat(new[] { sinkPath }))
            {
                Console.WriteLine("== " + file);
                Console.WriteLine(File.ReadAllText(file));
            }
            return 0;
        }

        /// <summary>metadata XML_FILE...: reads each file as ClipType, XFile_File_InfosType or XFile_Session_InfosType (by its root element) and writes it back through the same class of the other proxy namespace.</summary>
        public static int Metadata(string[] args)
        {
            foreach (string file in args)
            {
                string xml = File.ReadAllText(file);
                // The reader is only used to find the root element's name; MoveToContent skips the
                // declaration and any whitespace.
                var reader = XmlReader.Create(new StringReader(xml));
                reader.MoveToContent();
                Console.WriteLine("== " + file + " (" + reader.LocalName + ")");
                switch (reader.LocalName)
                {
                    case "ClipType":
                        var clip = new XmlHelper<Xsquare.UI.XsquareProxy.ClipType>().Deserialize(xml);
                        // A missing XFile_Clip_Infos or Any counts as 0 elements.
                        Console.WriteLine("UmID " + clip.UmID + ", clip infos: " + (clip.XFile_Clip_Infos?.Any?.Length ?? 0) + " element(s)");
                        Console.WriteLine(Rewrite<Xsquare.UI.XsquareProxy.ClipType, Xsquare.UI.XsquareMonitoringProxy.ClipType>(xml));
                        break;
                    case "XFile_File_InfosType":
                        var infos = new XmlHelper<Xsquare.UI.XsquareMonitoringProxy.XFile_File_InfosType>().Deserialize(xml);
                        // Each Specified flag tells whether the value-type field was present in
                        // the XML; when it is false the value is only a default, so a dash is
                        // printed instead.
                        Console.WriteLine("Material " + infos.XT_Material_ID + ", codec " + (infos.XT_Video_CodecSpecified ? infos.XT_Video_Codec.ToString() : "-")
                            + ", aspect ratio " + (infos.XT_Video_Aspect_RatioSpecified ? infos.XT_Video_Aspect_Ratio.ToString() : "-")
                            + ", audio channels " + string.Join("/", infos.XT_Audio_Channels ?? new Xsquare.UI.XsquareMonitoringProxy.AudioCodec[0]));
                        Console.WriteLine(Rewrite<Xsquare.UI.XsquareMonitoringProxy.XFile_File_InfosType, Xsquare.UI.XsquareProxy.XFile_File_InfosType>(xml));
                        break;
                    // Every other root is read as a session; a root that fits none of the three
                    // classes makes Deserialize throw InvalidOperationException.
                    default:
                        var session = new XmlHelper<Xsquare.UI.XsquareProxy.XFile_Session_InfosType>().Deserialize(xml);
                        Console.WriteLine("Session " + session.Session_Name + ", " + session.Session_Team_A + " - " + session.Session_Team_B);
                        Console.WriteLine(Rewrite<Xsquare.UI.XsquareProxy.XFile_Session_InfosType, Xsquare.UI.XsquareMonitoringProxy.XFile_Session_InfosType>(xml));
                        break;
                }
            }
            return 0;
        }

        /// <summary>
        /// Reads the XML as TFrom and writes it back as TTo.
        /// </summary>
        private static string Rewrite<TFrom, TTo>(string xml)
        {
            // First normalizes the text through TFrom, then reads that text as TTo; this works
            // only because both proxy namespaces declare the same XML names and namespace.
            string written = new XmlHelper<TFrom>().Serialize(new XmlHelper<TFrom>().Deserialize(xml), false);
            return new XmlHelper<TTo>().Serialize(new XmlHelper<TTo>().Deserialize(written), true);
        }

        /// <summary>The host's logger for the examples: prints the entries.</summary>
        private class ConsoleLogger : Logger
        {
            /// <summary>
            /// Indents each formatted entry so the log lines stand apart from the command's own
            /// output.
            /// </summary>
            protected override void WriteToLog(LogEntry entry)
            {
                Console.WriteLine("  log: " + Formatter.Format(entry));
            }
        }

        /// <summary>The sink given to 017's LoggingManager: appends "LEVEL message" lines to a file.</summary>
        private class FileSink : TORBETOR.Logging.ILogger
        {
            private readonly string _path;

            public FileSink(string path)
            {
                _path = path;
            }

            /// <summary>
            /// Opens, appends and closes the file on each call, writing lines such as Warning some
            /// text.
            /// </summary>
            public void AddLog(TORBETOR.Logging.LoggingLevel level, string message)
            {
                File.AppendAllText(_path, level + " " + message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Multiple concurrency with no synchronization context lets callbacks run at the same time
        /// on pool threads, which is why the lock in SendNotificationToClients is needed.
        /// </summary>
        [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
        private class Receiver : INotificationServiceCallbackContract
        {
            private readonly List<string> _received;

            public Receiver(List<string> received)
            {
                _received = received;
            }

            public void SendNotificationToClients(string data)
            {
                lock (_received)
                {
                    _received.Add(data);
                }
            }
        }
    }

    /// <summary>
    /// The row type of the linq command; its property names are the ones PROPERTY, SelectDynamic
    /// and WhereIn refer to.
    /// </summary>
    public class Person
    {
        public string Name { get; set; }
        public string City { get; set; }
        public int Age { get; set; }
    }

    [ServiceContract]
    public interface IWordCounter
    {
        [OperationContract]
        int Count(string word);
    }

    /// <summary>Counts how often each word was sent; one instance serves every call.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class WordCounter : IWordCounter
    {
        /// <summary>
        /// Shared by every call to the single instance, and locked because calls can run at the
        /// same time.
        /// </summary>
        private readonly Dictionary<string, int> _counts = new Dictionary<string, int>();

        public int Count(string word)
        {
            lock (_counts)
            {
                int count;
                // An unseen word leaves count at 0, so the first call stores and returns 1 and the
                // second returns 2.
                _counts.TryGetValue(word, out count);
                return _counts[word] = count + 1;
            }
        }
    }

    [ServiceContract]
    public interface IXmlQuery
    {
        /// <summary>
        /// Declares the typed Fault that the wcfbehaviors client catches; other faults reach the
        /// client untyped.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Fault))]
        int CountMatches(XmlElement document, string xpath);
    }

    /// <summary>Counts the nodes an absolute XPath selects in the document it is sent.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class XmlQueryService : IXmlQuery
    {
        public int CountMatches(XmlElement document, string xpath)
        {
            // An invalid XPath throws here, which is what the wcfbehaviors command relies on to
            // get a fault back.
            return document.SelectNodes(xpath).Count;
        }
    }

    /// <summary>Keeps the callback channel of each subscribed session and pushes messages to them.</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class NotificationHub : INotificationService
    {
        /// <summary>
        /// Holds one callback channel per session id, added on subscribe and removed on
        /// unsubscribe.
        /// </summary>
        private readonly ClientList<INotificationServiceCallbackContract> _clients = new ClientList<INotificationServiceCallbackContract>();

        public void SubscribeToNotifications()
        {
            // OperationContext.Current is only available during a service call, so the session id
            // and callback are captured here, while the subscribe call is running.
            _clients.AddCallbackChannel(OperationContext.Current.SessionId, OperationContext.Current.GetCallbackChannel<INotificationServiceCallbackContract>());
        }

        public void UnsubscribeToNotifications()
        {
            _clients.DeleteClient(OperationContext.Current.SessionId);
        }

        public int Publish(string message)
        {
            var channels = _clients.GetCallbackChannels();
            foreach (var channel in channels)
            {
                // A callback that throws stops the loop, and the exception reaches the Publish
                // caller instead of a count.
                channel.SendNotificationToClients(message);
            }
            // Returns how many channels were in the list, which is printed as the number of
            // clients reached.
            return channels.Count();
        }
    }
}
