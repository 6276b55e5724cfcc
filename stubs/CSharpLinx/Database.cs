// Stand-in for CSharpLinx, the video servers' own access library (missing): a server's clip
// database, its clips and clip transactions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Advise.Core.Logic.Services;

namespace CSharpLinx
{
    /// <summary>
    /// The clips of one server. A clip transaction makes its clip the current record, which
    /// GetClipEssence and GetClipResolution read, until it is committed or rolled back.
    /// </summary>
    public class Database
    {
        private readonly List<Clip> _clips;
        private Clip _current;

        internal Database(IEnumerable<Clip> clips)
        {
            _clips = clips.ToList();
        }

        public ClipTransaction CreateClipTransaction(ID id)
        {
            if (_current != null)
            {
                throw new LinxException(LinxException.CommandWhileBusy, "A clip transaction is already open", "CreateClipTransaction");
            }
            _current = GetClipById(id);
            if (_current == null)
            {
                throw new LinxException(LinxException.IdNotFound, "Record not found: " + id, "CreateClipTransaction");
            }
            return new ClipTransaction(this);
        }

        public EEssence GetClipEssence()
        {
            return Current("GetClipEssence").Essence;
        }

        public EResolution GetClipResolution()
        {
            return Current("GetClipResolution").Resolution;
        }

        /// <summary>
        /// The clip with this id, or null.
        /// </summary>
        public Clip GetClipById(ID id)
        {
            return _clips.FirstOrDefault(c => c.Id.Equals(id));
        }

        internal void EndTransaction(string methodName)
        {
            Current(methodName);
            _current = null;
        }

        private Clip Current(string methodName)
        {
            if (_current == null)
            {
                throw new LinxException(LinxException.CommandWhileBusy, "No clip transaction is open", methodName);
            }
            return _current;
        }
    }

    /// <summary>
    /// An open transaction on one clip record; Dispose rolls back one still open.
    /// </summary>
    public class ClipTransaction : IDisposable
    {
        private Database _database;

        internal ClipTransaction(Database database)
        {
            _database = database;
        }

        public void Commit()
        {
            End("Commit");
        }

        public void Rollback()
        {
            End("Rollback");
        }

        public void Dispose()
        {
            if (_database != null)
            {
                Rollback();
            }
        }

        private void End(string methodName)
        {
            if (_database == null)
            {
                throw new LinxException(LinxException.CommandWhileBusy, "The clip transaction is closed", methodName);
            }
            _database.EndTransaction(methodName);
            _database = null;
        }
    }

    public class Clip
    {
        internal Clip(XElement element)
        {
            Id = ID.Parse(element);
            Essence = (EEssence)Enum.Parse(typeof(EEssence), (string)element.Attribute("essence"));
            Resolution = (EResolution)Enum.Parse(typeof(EResolution), (string)element.Attribute("resolution"));
            IsSlowMotion = (bool?)element.Attribute("slowMotion") ?? false;
        }

        public ID Id { get; private set; }
        public EEssence Essence { get; private set; }
        public EResolution Resolution { get; private set; }
        public bool IsSlowMotion { get; private set; }
    }
}
