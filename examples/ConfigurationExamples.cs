/*
 * Drives a configuration service client against a ConfigurationServer and a duplex notification
 * client against a NotificationServer, printing every result to the console. Admin reads a command
 * file, dispatches each line by its first word to a save or publish call, then lists everything
 * back, deletes the first scan folder and target and reads the deleted ids again. Those reads go
 * through Read, which turns an ObjectDoesNotExistFault into a printed line. SetParameters edits
 * the ParametersDto the server returns, by reflection, before sending it back. Notify pairs each
 * pushed message with its callback through a semaphore, waiting at most two seconds per push.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Advise.Configuration.Common;
using Stubs.Servers.Configuration;

namespace Security.Examples
{
    /// <summary>
    /// Subcommands for the configuration service client (002) against the configuration-server
    /// stand-in.
    /// </summary>
    public static class ConfigurationExamples
    {
        /// <summary>
        /// Each subcommand creates its server on its own fixed port and disposes it when done.
        /// </summary>
        private const int ConfigurationPort = 18840;
        private const int NotificationPort = 18841;
        /// <summary>
        /// Passed to every Get call that takes a version; GetXServers, GetParameters and
        /// GetGroupsPublishedToTarget take none.
        /// </summary>
        private const string ApiVersion = "2";

        /// <summary>
        /// config-admin FILE: saves the scan folders, targets (published to groups), video servers
        /// and parameters listed in FILE through ConfigurationServiceClient, lists and reads them
        /// back, deletes the first scan folder and target, and reads the deleted ids.
        /// </summary>
        public static int Admin(string[] args)
        {
            // Drops blank lines and lines that start with '#', then splits the rest on any
            // whitespace (a null separator array), so "scanfolder   Inbox  /data/in" gives three
            // words; a '#' after leading spaces is not treated as a comment.
            string[][] lines = File.ReadAllLines(args[0]).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            using (var server = new ConfigurationServer(ConfigurationPort))
            {
                var client = new ConfigurationServiceClient(new BasicHttpBinding(), new EndpointAddress(server.Address));
                Console.WriteLine("Valid licence: " + client.HasValidLicense());
                foreach (string[] line in lines)
                {
                    // An unknown first word falls through the switch with no output; a line with
                    // too few words throws IndexOutOfRangeException and ends the run.
                    switch (line[0])
                    {
                        case "scanfolder":
                            Console.WriteLine("Saved scan folder {0}: {1}", line[1], client.SaveScanFolder(new ScanFolderDto { Name = line[1], Path = line[2], Enabled = true }));
                            break;
                        case "target":
                            Console.WriteLine("Saved target {0}: {1}", line[1], client.SaveTarget(new TargetDto { Name = line[1], Owner = line[2] }));
                            break;
                        case "publish":
                            // The target id is looked up by name in the current list, so a publish
                            // line must come after the target line that saved it; Single throws if
                            // no target, or more than one, has that name.
                            client.PublishTarget(line[2], client.GetTargets(ApiVersion).Single(t => t.Name == line[1]).ID);
                            Console.WriteLine("Published target {0} to group {1}", line[1], line[2]);
                            break;
                        case "xserver":
                            Console.WriteLine("Saved video server {0}: id {1}", line[1], client.SaveXServer(new XServerDto { Name = line[1], SerialNumber = line[2], MTPCAddress = line[3] }));
                            break;
                        case "parameters":
                            // Every word after "parameters" is a Name=value pair handled by
                            // SetParameters.
                            SetParameters(client, line.Skip(1));
                            break;
                    }
                }

                ScanFolderDto[] folders = client.GetScanFolders(ApiVersion);
                Console.WriteLine("Scan folders: " + string.Join(", ", folders.Select(f => f.Name + " (" + f.Path + ")")));
                TargetDto[] targets = client.GetTargets(ApiVersion);
                // Makes one GetGroupsPublishedToTarget call per target and joins its groups with
                // '/'.
                Console.WriteLine("Targets: " + string.Join(", ", targets.Select(t => t.Name + " (" + t.Owner + ", groups: " + string.Join("/", client.GetGroupsPublishedToTarget(t.ID)) + ")")));
                XServersDto servers = client.GetXServers();
                Console.WriteLine("Video servers: " + string.Join(", ", servers.XServers.Select(x => x.ID + " " + x.Name + " " + x.SerialNumber + " " + x.MTPCAddress)));
                ParametersDto parameters = client.GetParameters();
                Console.WriteLine("Parameters: Nickname {0}, CachedJobCount {1}, ArchivedJobCountThreshold {2}, EnableDeleteSuccessfullGrab {3}",
                    parameters.Nickname, parameters.CachedJobCount, parameters.ArchivedJobCountThreshold, parameters.EnableDeleteSuccessfullGrab);

                // Only the first listed scan folder is read, deleted and read again; an empty list
                // skips the step.
                if (folders.Length > 0)
                {
                    ScanFolderDto folder = client.GetScanFolderById(folders[0].ID, ApiVersion);
                    Console.WriteLine("Read scan folder {0}: {1} {2}, enabled {3}", folder.ID, folder.Name, folder.Path, folder.Enabled);
                    client.DeleteScanFolder(folder.ID);
                    Console.WriteLine("Deleted scan folder {0}; scan folders left: {1}", folder.Name, client.GetScanFolders(ApiVersion).Length);
                    // The lambda defers the call into Read, so a fault for the deleted id is
                    // caught and printed there.
                    Read(() => client.GetScanFolderById(folder.ID, ApiVersion), "scan folder " + folder.ID);
                }
                if (targets.Length > 0)
                {
                    client.DeleteTarget(targets[0].ID);
                    Console.WriteLine("Deleted target {0}; targets left: {1}", targets[0].Name, client.GetTargets(ApiVersion).Length);
                    // targets was listed before the delete, so targets[0] still names the deleted
                    // target here.
                    Read(() => client.GetTargetById(targets[0].ID, ApiVersion), "target " + targets[0].ID);
                    Read(() => client.GetGroupsPublishedToTarget(targets[0].ID), "groups of target " + targets[0].ID);
                }
                // The client is closed before the using block disposes the server.
                client.Close();
            }
            return 0;
        }

        /// <summary>
        /// config-notify MESSAGE...: a NotificationServiceClient subscribes to the notification
        /// service; the server pushes each message but the last, the client unsubscribes, then the
        /// server pushes the last one.
        /// </summary>
        public static int Notify(string[] args)
        {
            using (var server = new NotificationServer(NotificationPort))
            {
                // TCP binding with SecurityMode.None; the client's
                // SendNotificationToClientsReceived event fires for each message the server pushes
                // to it.
                var client = new NotificationServiceClient(new NetTcpBinding(SecurityMode.None), new EndpointAddress(server.Address));
                // Starts at zero: each callback releases one count and each send waits for one, so
                // every push is matched with its callback or a timeout.
                var received = new SemaphoreSlim(0);
                client.SendNotificationToClientsReceived += (s, e) =>
                {
                    Console.WriteLine("  client received: " + e.data);
                    received.Release();
                };
                client.SubscribeToNotifications();
                Console.WriteLine("Subscribed.");
                for (int i = 0; i < args.Length; i++)
                {
                    // The client unsubscribes only before the last message, so the final send
                    // shows the server's client count and delivery after unsubscribing; with a
                    // single argument it unsubscribes before any send.
                    if (i == args.Length - 1)
                    {
                        client.UnsubscribeToNotifications();
                        Console.WriteLine("Unsubscribed.");
                    }
                    Console.WriteLine("Server sent '{0}' to {1} client(s)", args[i], server.SendNotification(args[i]));
                    // A timeout prints a line instead of failing; a callback that arrives after
                    // the timeout leaves a count behind, and the next Wait then returns at once.
                    if (!received.Wait(TimeSpan.FromSeconds(2)))
                    {
                        Console.WriteLine("  nothing received within 2 s");
                    }
                }
                // Mono's duplex channel times out on Close; Abort ends it at once.
                client.Abort();
            }
            return 0;
        }

        /// <summary>
        /// Fetches the current parameters so that properties not named keep their values, then sets
        /// each named public property, converting the text with Convert.ChangeType (for
        /// "CachedJobCount=5" the text "5" becomes the property's type). An unknown name gives a
        /// null PropertyInfo and throws. A value is cut at any second '='. values is enumerated
        /// twice: once to set the properties and once for the printed line.
        /// </summary>
        private static void SetParameters(ConfigurationServiceClient client, IEnumerable<string> values)
        {
            ParametersDto parameters = client.GetParameters();
            foreach (string[] pair in values.Select(v => v.Split('=')))
            {
                var property = typeof(ParametersDto).GetProperty(pair[0]);
                property.SetValue(parameters, Convert.ChangeType(pair[1], property.PropertyType));
            }
            client.SetParameters(parameters);
            Console.WriteLine("Set parameters " + string.Join(" ", values));
        }

        /// <summary>
        /// Runs the deferred read and prints its result, or "nothing" when it returns null; only
        /// FaultException&lt;ObjectDoesNotExistFault&gt; is caught, printing its Message and Type,
        /// and any other exception reaches the caller.
        /// </summary>
        private static void Read(Func<object> read, string what)
        {
            try
            {
                Console.WriteLine("Read {0}: {1}", what, read() ?? "nothing");
            }
            catch (FaultException<ObjectDoesNotExistFault> ex)
            {
                Console.WriteLine("Read {0}: ObjectDoesNotExistFault ({1}, type {2})", what, ex.Detail.Message, ex.Detail.Type);
            }
        }
    }
}
