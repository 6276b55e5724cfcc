using System.IO;

namespace ProjectBase.Tools.Logging
{
    /// <summary>
    /// Appends the entries to a file. When the file passes its maximum size it is renamed to
    /// "name.1" (older copies move to "name.2" and so on, up to the number of files to keep) and a
    /// new file is started.
    /// </summary>
    public class FileLogger : Logger
    {
        private readonly object _lock = new object();

        /// <param name="fileName">The file written.</param>
        /// <param name="maxSize">The size in bytes past which the file is rolled; 0 for no limit.</param>
        public FileLogger(string fileName, int maxSize)
            : this(fileName, maxSize, 1)
        {
        }

        /// <param name="fileName">The file written.</param>
        /// <param name="maxSize">The size in bytes past which the file is rolled; 0 for no limit.</param>
        /// <param name="filesToKeep">How many rolled files are kept.</param>
        public FileLogger(string fileName, int maxSize, int filesToKeep)
        {
            FileName = fileName;
            MaxSize = maxSize;
            FilesToKeep = filesToKeep;
        }

        public string FileName { get; private set; }

        public int MaxSize { get; private set; }

        public int FilesToKeep { get; private set; }

        protected override void WriteToLog(LogEntry entry)
        {
            lock (_lock)
            {
                string directory = Path.GetDirectoryName(Path.GetFullPath(FileName));
                Directory.CreateDirectory(directory);
                // Other loggers on the same file (another AppDomain or process) may write too.
                using (var stream = new FileStream(FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                using (var writer = new StreamWriter(stream))
                {
                    writer.WriteLine(Formatter.Format(entry));
                }
                if (MaxSize > 0 && new FileInfo(FileName).Length > MaxSize)
                {
                    Roll();
                }
            }
        }

        private void Roll()
        {
            File.Delete(FileName + "." + FilesToKeep);
            for (int i = FilesToKeep - 1; i >= 1; i--)
            {
                if (File.Exists(FileName + "." + i))
                {
                    File.Move(FileName + "." + i, FileName + "." + (i + 1));
                }
            }
            if (FilesToKeep > 0)
            {
                File.Move(FileName, FileName + ".1");
            }
            else
            {
                File.Delete(FileName);
            }
        }
    }
}
