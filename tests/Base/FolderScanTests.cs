/*
 * Runs a FolderScan over a fresh temporary folder and checks, through its events, which files it
 * reports as they appear, stop growing and are deleted. The handlers may run on another thread, so
 * every access to the shared events list takes a lock. WaitFor polls that list until an entry
 * shows up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ProjectBase.IO;
using Xunit;

namespace Security.Tests.Base
{
    public class FolderScanTests
    {
        [Fact]
        public void ReportsNewFinishedAndRemovedFilesOfTheFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "base-scan-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var events = new List<string>();
            // Only *.mxf names are watched and *.tmp.mxf is excluded, so of the three files
            // written below only clip.mxf should raise events.
            var scan = new FolderScan(folder, new[] { "*.mxf" }, new[] { "*.tmp.mxf" }, null, null, new ListLogger());
            scan.NewFileScanned += (s, e) => { lock (events) events.Add("new " + e.Args.Name); };
            scan.NewFileNotGrowingScanned += (s, e) => { lock (events) events.Add("done " + e.Args.Name); };
            scan.FileRemoved += (s, e) => { lock (events) events.Add("removed " + e.Args.Name); };
            scan.Start();
            try
            {
                File.WriteAllText(Path.Combine(folder, "clip.mxf"), "data");
                File.WriteAllText(Path.Combine(folder, "part.tmp.mxf"), "data");
                File.WriteAllText(Path.Combine(folder, "notes.txt"), "data");
                Assert.True(WaitFor(events, "done clip.mxf"));
                File.Delete(Path.Combine(folder, "clip.mxf"));
                Assert.True(WaitFor(events, "removed clip.mxf"));
            }
            finally
            {
                scan.Stop();
                Directory.Delete(folder, true);
            }
            // The exact list also proves the order new, done, removed, and that no event came for
            // part.tmp.mxf or notes.txt.
            Assert.Equal(new[] { "new clip.mxf", "done clip.mxf", "removed clip.mxf" }, events);
        }

        private static bool WaitFor(List<string> events, string value)
        {
            // Polls up to 100 times with a 100 ms pause, so it gives up after about ten seconds.
            for (int i = 0; i < 100; i++)
            {
                lock (events)
                {
                    if (events.Contains(value))
                    {
                        return true;
                    }
                }
                Thread.Sleep(100);
            }
            return false;
        }
    }
}
