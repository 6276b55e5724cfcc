/*
 * Checks two logging entry points: the shared composite logger, which writes files under the logs
 * folder of the base directory, and the LoggingManager singleton, which forwards to an ILogger
 * sink. The second test relies on the manager swallowing sink exceptions and dropping messages
 * once it is initialized with null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProjectBase.Tools.Logging;
using TORBETOR.Logging;
using Xunit;

namespace Security.Tests.Base
{
    public class LoggingTests
    {
        [Fact]
        public void LoggerHelperWritesTheConfiguredFilesAtTheirThresholds()
        {
            CompositeLogger logger = Advise.Common.Tools.Logging.LoggerHelper.Logger;
            // Both helper classes hand out the same logger instance.
            Assert.Same(Advise.AssociationTool.Common.LoggerHelper.Logger, logger);
            string id = Guid.NewGuid().ToString("N");
            logger.LogDebug("debug " + id);
            logger.LogInfo("info " + id);
            logger.LogError("error " + id);
            Func<string, string[]> lines = name => File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs", name)).Where(l => l.Contains(id)).ToArray();
            // The debug message is missing from debug.log, so that file's threshold is above
            // Debug; each line is cut after its first "] " so only the level tag and the message
            // are compared.
            Assert.Equal(new[] { "[Info] info " + id, "[Error] error " + id }, lines("debug.log").Select(l => l.Substring(l.IndexOf("] ") + 2)));
            // Only the error message reaches error.log.
            Assert.Single(lines("error.log"));
            Assert.Null(logger["missing"]);
        }

        private class Sink : ILogger
        {
            public readonly List<string> Lines = new List<string>();
            /// <summary>
            /// When set, AddLog throws an IOException instead of recording the message.
            /// </summary>
            public bool Throw;

            public void AddLog(LoggingLevel level, string message)
            {
                if (Throw)
                {
                    throw new IOException("sink down");
                }
                Lines.Add(level + " " + message);
            }
        }

        [Fact]
        public void LoggingManagerWritesItsSinkAndNeverFailsTheCaller()
        {
            var sink = new Sink();
            LoggingManager.Instance.Initialize(sink);
            LoggingManager.Instance.AddLog(LoggingLevel.Warning, "low disk");
            sink.Throw = true;
            LoggingManager.Instance.AddLog(LoggingLevel.Error, "lost");
            LoggingManager.Instance.Initialize(null);
            LoggingManager.Instance.AddLog(LoggingLevel.Error, "off");
            // Only the warning is recorded: the exception thrown by the sink never reaches the
            // test, and after Initialize(null) the last message goes nowhere.
            Assert.Equal(new[] { "Warning low disk" }, sink.Lines);
        }
    }
}
