/*
 * Polls one share folder every 500 ms and raises events for entries that appear or disappear. Each
 * tick lists the top-level files and the immediate subdirectories. Files are chosen by the search
 * patterns or, when there are none, by the names registered through AddFileToFind, and the
 * excluded wildcard patterns are then filtered out. Entries are tracked by full name in
 * filesInTreatment. A new entry is queued as a BackgroundWorker in threads, and the ProcessQueue
 * loop starts at most 20 of them at a time; each raises the scanned events, optionally waits until
 * its file stops growing, then removes itself. An access-denied listing triggers one reconnect
 * attempt, and if the share is still not connected the scan raises Disconnected and stops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ProjectBase.Tools;
using ProjectBase.Tools.Logging;
using ProjectBase.Utils;

namespace ProjectBase.IO
{
  public class FolderScan
  {
    public event EventHandler<EventArgs<FileInfo>> NewFileScanned;
    public event EventHandler<EventArgs<FileInfo>> NewFileNotGrowingScanned;
    public event EventHandler<EventArgs<FileInfo>> FileRemoved;
    public event EventHandler<EventArgs<DirectoryInfo>> NewDirectoryScanned;
    public event EventHandler<EventArgs<DirectoryInfo>> DirectoryRemoved;
    public event EventHandler<EventArgs<Exception>> OnException;
    public event EventHandler Disconnected;

    /// <summary>
    /// Created by Run to fire at once and then every 500 ms; Stop disposes it and sets it to null.
    /// </summary>
    private Timer timer;
    /// <summary>
    /// 0 when idle and 1 while OnTick is scanning. It is changed only through Interlocked, so a
    /// tick that fires during a long scan returns instead of scanning at the same time.
    /// </summary>
    private int scanBusy;

    public bool IsStopped { get; private set; }

    /// <summary>
    /// Null when no non-blank exclusion pattern was given, in which case no exclusion filter is
    /// applied.
    /// </summary>
    private readonly Regex excludedPatterns;
    /// <summary>
    /// When null or empty, only names registered in filesToFind are reported.
    /// </summary>
    private readonly string[] searchPattern;
    private readonly ShareFolderAccess shareFolderAccess;

    /// <summary>
    /// Entries already queued, compared by FullName, and replaced by a new collection on each
    /// Start. An entry leaves it when a listing no longer contains it, so the same path reappearing
    /// later is processed again.
    /// </summary>
    private SynchronizedCollection<FileSystemInfo> filesInTreatment;

    /// <summary>
    /// Pairs of a worker and its FileSystemInfo, covering queued and running workers alike. A
    /// worker deletes its own pair when its work ends.
    /// </summary>
    private readonly SynchronizedCollection<KeyValuePair<BackgroundWorker, object>> threads;
    /// <summary>
    /// Stored as FileInfo under the share path but matched against listings by Name only.
    /// </summary>
    private readonly SynchronizedCollection<FileSystemInfo> filesToFind;

    private readonly Thread mainThread;
    private readonly Logger logger;

    /// <summary>
    /// Seconds between the two size reads in IsFileGrowing; 0 limits the check to whether the file
    /// can be opened exclusively.
    /// </summary>
    private readonly int _delay;

    private FolderScan()
    {
    }

    /// <summary>
    /// Builds share access and the exclusion regex, and creates mainThread without starting it;
    /// nothing is scanned until Start.
    /// </summary>
    public FolderScan(string path, string[] searchPattern, string[] excludedPatterns, string username, string password, Logger logger,
      bool needWrite = false, int delay = 0)
    {
      this.logger = logger;
      _delay = delay;
      threads = new SynchronizedCollection<KeyValuePair<BackgroundWorker, object>>();
      shareFolderAccess = new ShareFolderAccess(path, username, password, needWrite);
      this.searchPattern = searchPattern;
      this.excludedPatterns = PatternsToRegex(excludedPatterns);
      scanBusy = 0;
      filesToFind = new SynchronizedCollection<FileSystemInfo>();
      mainThread = new Thread(ProcessQueue) {IsBackground = true};
    }

    public void UpdateCredentials(string username, string password)
    {
      shareFolderAccess.UpdateCredentials(username, password);
    }

    /// <summary>
    /// Every 200 ms, starts idle queued workers while keeping busy ones at 20 or fewer. For
    /// example, with 25 queued and 18 busy, Take(2) starts two. The inner lock on the same SyncRoot
    /// is re-entrant, so it does not block.
    /// </summary>
    private void ProcessQueue(object param)
    {
      while (!IsStopped)
      {
        lock (threads.SyncRoot)
        {
          if (threads.Count > 0)
          {
            List<KeyValuePair<BackgroundWorker, object>> threadsAvailable;
            lock (threads.SyncRoot)
              threadsAvailable = threads.Where(d => !d.Key.IsBusy).ToList();
            var nbRunning = CountThreadsBusy();
            if (nbRunning < 20)
              foreach (var th in threadsAvailable.Take(20 - nbRunning))
                StartThread(th.Key, th.Value);
          }
        }
        Thread.Sleep(200);
      }
    }

    private int CountThreadsBusy()
    {
      int nbRunning;
      lock (threads.SyncRoot)
        nbRunning = threads.Count(d => d.Key.IsBusy);
      return nbRunning;
    }

    /// <summary>
    /// Wires Process and the completion logging onto a fresh worker and runs it with the entry as
    /// argument; failures while starting are only logged.
    /// </summary>
    private void StartThread(BackgroundWorker thread, object param)
    {
      try
      {
        thread.DoWork += (sender, e) =>
        {
          // Set before Process so the completion handler can name the entry on success.
          e.Result = e.Argument;
          try
          {
            Process(e.Argument);
          }
          finally
          {
            // Removed while still busy, which frees a slot for ProcessQueue: a finished worker
            // left in the list would look idle to ProcessQueue and be started again.
            lock (threads.SyncRoot)
              threads.Remove(threads.First(k => k.Key == thread));
          }
        };
        thread.RunWorkerCompleted += thread_RunWorkerCompleted;
        var fsiInfo = (FileSystemInfo) param;
        logger.LogInfo(string.Format("Starting thread {0} on Scan : {1} (running threads : {2} on {3})", fsiInfo.FullName, shareFolderAccess.SharePath, CountThreadsBusy(), threads.Count));
        thread.RunWorkerAsync(param);
      }
      catch (Exception e)
      {
        logger.LogError(e);
      }
    }

    /// <summary>
    /// Runs after the DoWork finally block, so the counts it logs already exclude this worker.
    /// </summary>
    private void thread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      lock (threads.SyncRoot)
      {
        if (e.Error != null)
        {
          // Result throws when the worker failed, so the error is logged alone.
          logger.LogError("Error on scan : " + shareFolderAccess.SharePath + " : " + e.Error);
          return;
        }
        var nbRunning = CountThreadsBusy();
        var result = e.Result as FileSystemInfo;
        if (result == null)
        {
          logger.LogError("FileSystemInfo is null !!!");
        }
        else
        {
          logger.LogInfo(string.Format("Thread completed {0} on Scan : {1} (running threads : {2} on {3})", result.FullName, shareFolderAccess.SharePath, nbRunning, threads.Count));
        }
      }
    }

    /// <summary>
    /// Only the file name is kept, so a path such as a\b\x.txt is stored as x.txt under the share
    /// path; a name already present is ignored.
    /// </summary>
    public void AddFileToFind(string fileName)
    {
      string file = Path.GetFileName(fileName);
      if (filesToFind.FirstOrDefault(f => f.Name == file) == null)
      {
        filesToFind.Add(new FileInfo(Path.Combine(shareFolderAccess.SharePath, file)));
      }
    }

    public void RemoveFileToFind(string fileName)
    {
      string file = Path.GetFileName(fileName);
      FileSystemInfo fsi = filesToFind.FirstOrDefault(f => f.Name == file);
      if (fsi != null)
      {
        RemoveFile(filesToFind, fsi);
      }
    }

    /// <summary>
    /// A fresh filesInTreatment makes every entry currently present be reported as new again.
    /// </summary>
    public void Start()
    {
      IsStopped = false;
      filesInTreatment = new SynchronizedCollection<FileSystemInfo>();
      logger.LogInfo("Start scan : " + shareFolderAccess.SharePath);
      Run();
    }

    /// <summary>
    /// IsStopped ends the ProcessQueue loop and makes queued Process calls and growth waits return
    /// early; workers already inside an event handler finish it.
    /// </summary>
    public void Stop()
    {
      logger.LogInfo("Stop scan : " + shareFolderAccess.SharePath);
      IsStopped = true;
      if (timer != null)
      {
        timer.Dispose();
        timer = null;
      }
    }

    private void Run()
    {
      mainThread.Start();
      timer = new Timer(timer_Elapsed, null, 0, 500);
    }

    private void timer_Elapsed(object obj)
    {
      OnTick(null);
    }

    private void OnTick(object state)
    {
      // Sets 1 only if the value was 0 and returns the previous value, so a non-zero result means
      // another scan is still running.
      var oldScan = Interlocked.CompareExchange(ref scanBusy, 1, 0);
      if (oldScan != 0)
        return;

      try
      {
        try
        {
          IEnumerable<FileSystemInfo> files = SelectFilesInDirectory();
          files = files.Union(SelectDirectories());
          var filesList = files.ToList();
          // Removals are handled before new entries are queued, so removal events for vanished
          // entries precede new work.
          CleanFilesInTreatment(filesList);
          ProcessFiles(filesList);
        }
        catch (UnauthorizedAccessException)
        {
          // Only access denial leads to reconnection; any other exception goes to OnException, and
          // the finally block always releases scanBusy.
          TryConnect();
          if (!shareFolderAccess.IsConnected)
          {
            Disconnected?.Invoke(this, EventArgs.Empty);
            Stop();
          }
        }
      }
      catch (Exception e)
      {
        SendException(e);
      }
      finally
      {
        Interlocked.Exchange(ref scanBusy, 0);
      }
    }

    private void TryConnect()
    {
      try
      {
        shareFolderAccess.Connect();
      }
      catch (Exception)
      {
        // ignore
      }
    }
    
    public void Disconnect()
    {
      shareFolderAccess.Disconnect();
    }

    private IEnumerable<FileSystemInfo> SelectDirectories()
    {
      return shareFolderAccess.Directory.GetDirectories();
    }

    private IEnumerable<FileSystemInfo> SelectFilesInDirectory()
    {
      IEnumerable<FileSystemInfo> files = new List<FileSystemInfo>();
      if (searchPattern != null && searchPattern.Length > 0)
      {
        foreach (var pattern in searchPattern)
        {
          // Checked for each pattern; if the directory is missing the scan is stopped, and the
          // files gathered so far, none at this point, are returned.
          if (shareFolderAccess.Directory.Exists)
            files = files.Union(shareFolderAccess.Directory.GetFiles(pattern, SearchOption.TopDirectoryOnly));
          else
          {
            logger.LogInfo(string.Format("Directory path: {0} does not exists. Stopping the scan...", shareFolderAccess.Directory.FullName));
            Stop();
          }
        }
      }
      else
      {
        files = shareFolderAccess.Directory.GetFiles();

        // A lazy join that keeps listed files whose Name matches a registered name; ToArray under
        // the filesToFind lock enumerates it while that collection cannot change.
        files = from d in files.SelectMany(c => filesToFind, (c, p) => new {c, p}) where d.c.Name == d.p.Name select d.c;
        lock (filesToFind.SyncRoot)
          files = files.ToArray();
      }

      // The exclusion filter is applied lazily to the returned sequence.
      return excludedPatterns == null ? files : files.Where(f => !IsFileExcluded(f.Name));
    }

    private bool IsFileExcluded(string fileName)
    {
      return excludedPatterns.IsMatch(fileName);
    }

    /// <summary>
    /// Turns wildcard patterns into one case-insensitive regex: each non-blank pattern is escaped,
    /// * becomes .*, ? becomes ., and the result is anchored and joined with |. For example,
    /// {"*.tmp", "~?"} becomes ^.*\.tmp$|^~.$.
    /// </summary>
    private static Regex PatternsToRegex(string[] patterns)
    {
      if (patterns == null)
        return null;

      string[] regexes = patterns.Where(s => !string.IsNullOrEmpty(s.Trim())).ToArray();

      if (regexes.Length == 0)
        return null;

      var result = new StringBuilder();
      for (int i = 0; i < regexes.Length; i++)
      {
        if (i != 0)
          result.Append("|");
        string value = regexes[i];
        result.Append("^");
        string pattern = Regex.Escape(value).Replace("\\*", ".*").Replace("\\?", ".");
        result.Append(pattern);
        result.Append("$");
      }

      return new Regex(result.ToString(), RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Except by FullName yields tracked entries absent from the current listing; they are gathered
    /// under the lock and removed outside it, each raising its removal event.
    /// </summary>
    private void CleanFilesInTreatment(IEnumerable<FileSystemInfo> files)
    {
      List<FileSystemInfo> toRemove;
      lock (filesInTreatment.SyncRoot)
        toRemove = filesInTreatment.Except(files, ProjectionEqualityComparer<FileSystemInfo>.Create(a => a.FullName)).ToList();
      foreach (var fileSystemInfo in toRemove)
      {
        RemoveFileInTreatment(fileSystemInfo);
      }
    }

    private void RemoveFileInTreatment(FileSystemInfo si)
    {
      RemoveFile(filesInTreatment, si);
      if ((FileRemoved != null) && (si is FileInfo))
        FileRemoved(this, new EventArgs<FileInfo>((FileInfo) si));
      if ((DirectoryRemoved != null) && (si is DirectoryInfo))
        DirectoryRemoved(this, new EventArgs<DirectoryInfo>((DirectoryInfo) si));
    }

    /// <summary>
    /// Skips entries whose FullName is already tracked and otherwise marks and queues each one.
    /// </summary>
    private void ProcessFiles(IEnumerable<FileSystemInfo> files)
    {
      var filesList = files as FileSystemInfo[] ?? files.ToArray();
      var nbFiles = filesList.Count();
      for (var i = 0; i < nbFiles; i++)
      {
        var si = filesList.ElementAt(i);
        lock (filesInTreatment.SyncRoot)
        {
          if (filesInTreatment.FirstOrDefault(s => s.FullName == si.FullName) != null)
            continue;
        }
        AddFileToInTreatment(si);
        QueueThread(si);
      }
    }

    private void QueueThread(object param)
    {
      var thread = new BackgroundWorker();
      threads.Add(new KeyValuePair<BackgroundWorker, object>(thread, param));
    }

    private bool TryOpenFile(string path, out FileStream stream)
    {
      try
      {
        stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None);
        return true;
      }
      catch
      {
        // ignored
      }
      stream = null;
      return false;
    }

    private static FileStream OpenFile(string path)
    {
      try
      {
        return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None);
      }
      catch
      {
        // ignored
      }
      return null;
    }

    /// <summary>
    /// Returns false for a missing file and true when it cannot be opened exclusively, treating the
    /// file as still being written. With a delay, it reads the length, closes, sleeps, reopens and
    /// compares: with delay 2, 100 bytes then 150 gives true.
    /// </summary>
    private bool IsFileGrowing(string path, int delay)
    {
      if (!File.Exists(path))
        return false;

      FileStream stream = OpenFile(path);
      if (stream == null)
        return true;

      long size = 0;
      try
      {
        if (delay > 0)
          size = stream.Length;
      }
      catch
      {
        // ignored
      }
      finally
      {
        stream.Close();
        stream.Dispose();
      }

      if (delay > 0)
      {
        Thread.Sleep(delay*1000);
        stream = OpenFile(path);
        if (stream == null)
          return true;

        try
        {
          if (size != stream.Length)
            return true;
        }
        catch
        {
          // ignored
        }
        finally
        {
          stream.Close();
          stream.Dispose();
        }
      }

      return false;
    }

    /// <summary>
    /// After the file first reads as stable, waits 2 s and checks again; if it is growing again,
    /// the whole wait repeats, so a stable result has to hold twice in a row.
    /// </summary>
    private void WaitUntilFileNotGrowing(string path)
    {
      while (true)
      {
        while (!IsStopped && IsFileGrowing(path, _delay))
        {
          Thread.Sleep(1000);
          logger.LogInfo("file : " + path + " is growing");
        }
        Thread.Sleep(2000);
        if (IsStopped || !IsFileGrowing(path, _delay))
          break;
        logger.LogInfo("file : " + path + " is STILL growing");
      }
    }

    private void AddFileToInTreatment(FileSystemInfo file)
    {
      filesInTreatment.Add(file);
    }

    /// <summary>
    /// Removes the first entry with the same FullName; an exception at one index is reported
    /// through SendException and the loop goes on.
    /// </summary>
    private void RemoveFile(SynchronizedCollection<FileSystemInfo> list, FileSystemInfo file)
    {
      for (var i = 0; i < list.Count; i++)
      {
        try
        {
          lock (list.SyncRoot)
          {
            if (list[i].FullName == file.FullName)
            {
              list.RemoveAt(i);
              break;
            }
          }
        }
        catch (Exception e)
        {
          SendException(e);
        }
      }
    }

    /// <summary>
    /// With no subscriber the exception is dropped; an exception thrown by a subscriber is logged
    /// instead of propagating.
    /// </summary>
    private void SendException(Exception e)
    {
      if (OnException != null)
      {
        try
        {
          OnException(this, new EventArgs<Exception>(e));
        }
        catch (Exception exception)
        {
          logger.LogError(exception);
        }
      }
    }

    /// <summary>
    /// Runs on a worker thread. It raises NewDirectoryScanned or NewFileScanned at once; then, only
    /// if NewFileNotGrowingScanned has subscribers, it waits for the file to stop growing and
    /// raises that event if the scan is still running and the file still exists.
    /// </summary>
    private void Process(object param)
    {
      if (IsStopped)
        return;

      var fsi = param as FileSystemInfo;
      if ((NewDirectoryScanned != null) && (fsi is DirectoryInfo))
        try
        {
          NewDirectoryScanned(this, new EventArgs<DirectoryInfo>((DirectoryInfo) fsi));
        }
        catch (Exception e)
        {
          SendException(e);
        }

      if ((NewFileScanned != null) && (fsi is FileInfo))
        try
        {
          NewFileScanned(this, new EventArgs<FileInfo>((FileInfo) fsi));
        }
        catch (Exception e)
        {
          SendException(e);
        }

      if ((NewFileNotGrowingScanned != null) && (fsi is FileInfo))
      {
        WaitUntilFileNotGrowing(fsi.FullName);
        if (IsStopped)
          return;
      }

      if ((fsi is FileInfo) && (NewFileNotGrowingScanned != null))
        try
        {
          if (File.Exists(fsi.FullName))
            NewFileNotGrowingScanned(this, new EventArgs<FileInfo>((FileInfo) fsi));
        }
        catch (Exception e)
        {
          SendException(e);
        }
    }
  }
}
