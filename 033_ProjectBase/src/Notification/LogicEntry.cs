using System;
using System.Collections.Generic;
using System.Globalization;
using torbetor.services.notification;

namespace ProjectBase.Notification
{
    /// <summary>
    /// Builds the entries of a notification in the notification service's own Entry type, in the
    /// order they are added; values are written with the invariant culture.
    /// </summary>
    public class LogicEntry
    {
        private readonly List<IEntry> _entries = new List<IEntry>();

        public void Add(string key, object value)
        {
            _entries.Add(new Entry { Key = key, Value = Convert.ToString(value, CultureInfo.InvariantCulture) });
        }

        public static implicit operator IEntry[](LogicEntry entries)
        {
            return entries._entries.ToArray();
        }
    }
}
