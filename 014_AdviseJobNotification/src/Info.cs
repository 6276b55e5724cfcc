/*
 * Turns a notification's flat key/value Entry array into typed values. Info subclasses call
 * GetValue with an enum key. GetValue finds the first non-null entry whose Key equals the enum's
 * name and wraps it in a NotificationValue, whose EntryValue setter parses the text according to
 * T. The wrapper keeps a reference to the found Entry, so later assignments to Value write back
 * into the shared array that ToString prints. The notification_type entry decides which subclass
 * applies: IsType and both GetNotificationType methods read it as an integer cast to
 * ENotificationType.
 */
using System;
using System.Linq;
using System.Text;
using torbetor.services.notification;
using ProjectBase.Tools.Logging;
using ProjectBase.Utils;
using System.Diagnostics;

namespace Advise.JobNotification
{
    /// <summary>
    /// Holds a typed value together with the Entry it came from; both setters keep the two in step
    /// and set ValueUpdated.
    /// </summary>
    [DebuggerDisplay("Value = {val}")]
    public class NotificationValue<T>
    {
        public NotificationValue()
        {
            // Detached entry: values set later through this wrapper are not seen in any Info's
            // array.
            this.entry = new Entry();
        }

        public NotificationValue(Entry entry)
        {
            this.entry = entry;
        }

        /// <summary>
        /// False until either setter runs, so for a wrapper returned by GetValue it tells whether
        /// the key was present in the notification.
        /// </summary>
        public bool ValueUpdated { get; private set; }

        public T Value
        {
            get { return this.val; }
            set
            {
                this.val = value;
                this.ValueUpdated = true;
                // Mirrors the value into the entry as ToString() text; a null value sets the entry
                // text to null.
                this.entry.Value = value == null ? null : value.ToString();
            }
        }

        public string EntryValue
        {
            get { return this.entry.Value; }
            set
            {
                // The raw text is stored first, so when T is unsupported or parsing throws, the
                // entry text and ValueUpdated have already changed while Value keeps its previous
                // content.
                this.entry.Value = value;
                this.ValueUpdated = true;

                if (typeof(T) == typeof(DateTime?) || typeof(T) == typeof(DateTime))
                {
                    // Each branch assigns through Value, which rewrites entry.Value with the
                    // parsed value's ToString(), so the stored text may change form from what the
                    // sender wrote.
                    this.Value = (T)(object)TryPaser.ParseDateTime(value);

                }
                else if (typeof(T) == typeof(long?) )
                {
                    this.Value = (T)(object)TryPaser.ParseLong(value);
                }
                else if (typeof(T) == typeof(string))
                {
                    this.Value = (T)Convert.ChangeType(value, typeof(T));
                }
                else if (typeof(T) == typeof(double?))
                {
                    this.Value = (T)(object)TryPaser.ParseDouble(value);
                }
                else if (typeof(T) == typeof(bool?) || typeof(T) == typeof(bool))
                {
                    this.Value = (T)(object)TryPaser.ParseBool(value);
                }
                else if (typeof(T) == typeof(int?))
                {
                    this.Value = (T)(object)TryPaser.ParseInt(value);
                }
                else if (typeof(T) == typeof(EState))
                {
                    this.Value = (T)(object)InfoUtils.ParseState(value);
                }
                else if (typeof(T) == typeof(EState?))
                {
                    this.Value = (T)(object)InfoUtils.ParseStateNullable(value);
                }
                else if (typeof(T) == typeof(ETCType))
                {
                    this.Value = (T)(object)InfoUtils.ParseTCType(value);
                }
                else if (typeof(T) == typeof(Guid))
                {
                    this.Value = (T)(object)InfoUtils.stringToGuid(value);
                }
                else
                {
                    // Reached for any other T, for example int or long without the nullable
                    // marker.
                    throw new InvalidOperationException(string.Format("Cannot convert '{0}' into '{1}'", value, typeof(T).FullName));
                }
            }
        }

        private Entry entry;

        private T val;

        public override string ToString()
        {
            if (this.Value != null)
                return this.Value.ToString();
            return string.Empty;
        }
    }

    public abstract class Info
    {
        protected Entry[] info;

        private Logger logger;

        protected Info(Entry[] info, Logger logger)
        {
            if (info == null)
            {
                // Only a null array is rejected; null elements are allowed and every lookup and
                // ToString skip them.
                throw new Exception("Info cannot be null");
            }
            this.info = info;
            this.logger = logger;
        }

        private NotificationValue<T> GetValue<T>(string key)
        {
            NotificationValue<T> notificationValue = null;
            // Keys are compared ordinally and case-sensitively; when a key appears more than once,
            // only the first match is used.
            Entry entryRetrieve = this.info.FirstOrDefault(i => i != null && i.Key == key);

            if (entryRetrieve == null)
            {
                // Missing key: a detached wrapper holding default(T), with ValueUpdated false.
                return new NotificationValue<T>();
            }

            notificationValue = new NotificationValue<T>(entryRetrieve);
            try
            {
                // Conversion failures are logged, not thrown, so one bad field does not stop a
                // subclass constructor from reading the remaining keys.
                notificationValue.EntryValue = entryRetrieve.Value;
            }
            catch (Exception ex)
            {
                this.logger.LogError(ex);
                this.logger.LogError(new InvalidCastException("Cannot convert value '" + entryRetrieve.Value + "' of key '" + key.ToString() + "' into '" + typeof(T).FullName + "'"));
            }
            return notificationValue;
        }

        protected NotificationValue<T> GetValue<T>(Enum key)
        {
            return this.GetValue<T>(key.ToString());
        }

        protected NotificationValue<T> GetValue<T>(Enum key, int iter)
        {
            // Builds keys for repeated groups: with iter 2, a key name containing XNUM is looked
            // up with 2 in place of XNUM.
            return this.GetValue<T>(key.ToString().Replace("XNUM", iter.ToString()));
        }

        /// <summary>
        /// Throws when the type key is missing or not an integer; null entries are skipped.
        /// </summary>
        public ENotificationType GetNotificationType()
        {
            try
            {
                Entry entry = this.info.FirstOrDefault(i => i != null && i.Key == ConstantEnum.NOTIFICATION_TYPE_KEY);
                // The int cast is not checked against the defined ENotificationType members, so
                // any integer is accepted.
                return (ENotificationType)int.Parse(entry.Value);
            }
            catch (Exception ex)
            {
                logger.LogError(ex);
                throw new Exception("NotificationType is not specified in notification");
            }
        }

        /// <summary>
        /// Get the Notification Type or null
        /// </summary>
        /// <param name="info"></param>
        /// <returns>The Notification Type or null</returns>
        public static ENotificationType? GetNotificationType(Entry[] info)
        {
            ENotificationType notifiationType;
            try
            {
                // A null array, a missing key or non-integer text all land in the catch and give
                // null.
                Entry entry = info.FirstOrDefault(i => i != null && i.Key == ConstantEnum.NOTIFICATION_TYPE_KEY);
                notifiationType = (ENotificationType)int.Parse(entry.Value);
            }
            catch (Exception ex)
            {
                return null;
            }

            return notifiationType;
        }

        public static bool IsType(Entry[] info, Type enu)
        {
            ENotificationType notifiationType;
            try
            {
                Entry entryType = info.FirstOrDefault(i => i != null && i.Key == ConstantEnum.NOTIFICATION_TYPE_KEY);

                if (entryType == null)
                {
                    return false;
                }
                notifiationType = (ENotificationType)int.Parse(entryType.Value);
            }
            catch (Exception er)
            {
                return false;
            }

            // Only EJobProcessorKey and EJobKey are recognised; any other Type gives false.
            if (enu == typeof(EJobProcessorKey))
            {
                switch (notifiationType)
                {
                    case ENotificationType.StartJobProcessor:
                    case ENotificationType.AliveJobProcessor:
                    case ENotificationType.StopJobProcessor:
                        return true;
                }
            }
            else if (enu == typeof(EJobKey))
            {
                switch (notifiationType)
                {
                    case ENotificationType.JobNotification:
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Convert from seconds since 1970 to DateTime
        /// </summary>
        /// <param name="CTime"></param>
        /// <returns></returns>
        public DateTime CTimeToDate(long CTime)
        {
            // One second is 10,000,000 ticks of 100 ns, so 86400 gives 1970-01-02 00:00; the
            // result has DateTimeKind Unspecified.
            TimeSpan timeSpanCtime = TimeSpan.FromTicks(CTime * 10000000);
            return new DateTime(1970, 1, 1).Add(timeSpanCtime);
        }

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (Entry entry in this.info)
            {
                if (entry == null)
                    continue;
                strBuilder.AppendLine(string.Format("Key : {0}, Value : {1}", entry.Key, entry.Value));
            }
            return strBuilder.ToString();
        }

    }
}
