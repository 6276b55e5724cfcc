using System;
using System.Management;

namespace ProjectBase.WMIEvent
{
    /// <summary>
    /// Contains data about a mirror WMI event.
    /// </summary>
    public class MirrorEvent : IEquatable<MirrorEvent>
    {
        /// <summary>
        /// Gets the DB server instance relating to this event.
        /// </summary>
        public string Instance { get; private set; }

        /// <summary>
        /// Gets the database relating to this event.
        /// </summary>
        public string DatabaseName { get; private set; }

        /// <summary>
        /// Gets the server instance name on which the event was raised.
        /// </summary>
        public string ServerName { get; private set; }

        /// <summary>
        /// Gets the mirror state relating to this event.
        /// </summary>
        public MirrorState State { get; private set; }

        /// <summary>
        /// Gets the start time of this event.
        /// </summary>
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// Constructor from a managementObject.
        /// </summary>
        /// <param name="sourceEventWMI">The source WMI Event to parse</param>
        public MirrorEvent(ManagementBaseObject sourceEventWMI)
        {
            // A null source leaves every property at its default: null strings, a default State
            // and a default StartTime.
            if (sourceEventWMI == null)
            {
                return;
            }

            foreach (var prop in sourceEventWMI.Properties)
            {
            }
            // A missing or non-string StartTime gives null here, which ToDateTime turns into
            // DateTime.MinValue.
            StartTime = ToDateTime(sourceEventWMI.GetPropertyValue("StartTime") as string);
            ServerName = sourceEventWMI.GetPropertyValue("ComputerName") as string;
            Instance = sourceEventWMI.GetPropertyValue("SQLInstance") as string;
            DatabaseName = sourceEventWMI.GetPropertyValue("DatabaseName") as string;
            // This is an unboxing cast, so the WMI value must have exactly the enum's underlying
            // type, otherwise InvalidCastException is thrown.
            State = (MirrorState)sourceEventWMI.GetPropertyValue("State");
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="mEvent">The mirror Event to copy</param>
        public MirrorEvent(MirrorEvent mEvent)
        {
            // A null source yields an event with all default values instead of throwing.
            if (mEvent == null)
            {
                return;
            }

            Instance = mEvent.Instance;
            StartTime = mEvent.StartTime;
            DatabaseName = mEvent.DatabaseName;
            ServerName = mEvent.ServerName;
            State = mEvent.State;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="instance">The instance where the event was raised.</param>
        /// <param name="databaseName">The database relating to this event.</param>
        /// <param name="serverName">The server name where the event was raised.</param>
        /// <param name="state">The state of this mirroring event.</param>
        /// <param name="startTime">The start time of this event.</param>
        public MirrorEvent(string instance, string databaseName, string serverName, MirrorState state, DateTime startTime)
        {
            Instance = instance;
            DatabaseName = databaseName;
            ServerName = serverName;
            State = state;
            StartTime = startTime;
        }

        /// <summary>
        /// Gets a string representation of this Object.
        /// </summary>
        /// <returns>The string representation of this object.</returns>
        public override string ToString()
        {
            // The output order is StartTime - Server.Instance.Database - State.
            return string.Format("{4} -  {2}.{0}.{1} - {3}",
                                 Instance,
                                 DatabaseName,
                                 ServerName,
                                 State,
                                 StartTime);
        }

        #region Equality Members
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="obj"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="obj">An object to compare with this object.</param>
        public bool Equals(MirrorEvent obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // StartTime is not compared, so two reports of the same state for the same database
            // are equal whatever their times.
            return Equals(obj.Instance, Instance) && Equals(obj.DatabaseName, DatabaseName) && Equals(obj.ServerName, ServerName) && Equals(obj.State, State);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <paramref name="obj"/> is equal to the current <see cref="object"/>; otherwise false.
        /// </returns>
        /// <param name="obj">The <see cref="object"/> to compare with the current <see cref="object"/>. </param><filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact type is required, so a derived instance never equals a MirrorEvent.
            if (obj.GetType() != typeof(MirrorEvent))
            {
                return false;
            }
            return Equals((MirrorEvent)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // Overflow in the multiply is allowed to wrap. The fields are the same ones Equals
            // uses, so equal events hash equally.
            unchecked
            {
                int result = (Instance != null ? Instance.GetHashCode() : 0);
                result = (result * 397) ^ (DatabaseName != null ? DatabaseName.GetHashCode() : 0);
                result = (result * 397) ^ (ServerName != null ? ServerName.GetHashCode() : 0);
                result = (result * 397) ^ State.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Determines if two object are equals.
        /// </summary>
        /// <param name="left">First object to compare</param>
        /// <param name="right">Second object to compare</param>
        /// <returns>True if objects are equals, else False.</returns>
        public static bool operator ==(MirrorEvent left, MirrorEvent right)
        {
            // object.Equals handles null on either side and then calls the override, so null ==
            // null is true.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines if two object are different.
        /// </summary>
        /// <param name="left">First object to compare</param>
        /// <param name="right">Second object to compare</param>
        /// <returns>True if objects are different, else False.</returns>
        public static bool operator !=(MirrorEvent left, MirrorEvent right)
        {
            return !Equals(left, right);
        }

        #endregion
        /// <summary>
        /// Converts Stringdates in formats "yyyyMMddHHmmss.ffffff(+-)OOO" to a DateTime value.
        /// </summary>
        /// <param name="dmtfDate">String date to convert.</param>
        /// <returns>DateTime equivalent of the Date string.</returns>
        static DateTime ToDateTime(string dmtfDate)
        {
            // Wildcard fields fall back to these defaults: the current year, January, day 1 and
            // midnight.
            int year = DateTime.Now.Year;
            int month = 1;
            int day = 1;
            int hour = 0;
            int minute = 0;
            int second = 0;
            int millisec = 0;

            string dmtf = dmtfDate;

            if (string.IsNullOrEmpty(dmtf))
            {
                return DateTime.MinValue;
            }
            // A DMTF string is 14 date-time digits, a dot, 6 microsecond digits and a sign with 3
            // offset digits, which makes 25 characters. Any other length gives MinValue.
            if (dmtf.Length != 25)
            {
                return DateTime.MinValue;
            }

            string tempString = dmtf.Substring(0, 4);
            if ("****" != tempString)
            {
                // Non-digit, non-wildcard text throws FormatException, and out-of-range fields
                // make the DateTime constructor throw.
                year = int.Parse(tempString);
            }
            tempString = dmtf.Substring(4, 2);
            if ("**" != tempString)
            {
                month = int.Parse(tempString);
            }
            tempString = dmtf.Substring(6, 2);
            if ("**" != tempString)
            {
                day = int.Parse(tempString);
            }
            tempString = dmtf.Substring(8, 2);
            if ("**" != tempString)
            {
                hour = int.Parse(tempString);
            }
            tempString = dmtf.Substring(10, 2);
            if ("**" != tempString)
            {
                minute = int.Parse(tempString);
            }
            tempString = dmtf.Substring(12, 2);
            if ("**" != tempString)
            {
                second = int.Parse(tempString);
            }
            // Only the first 3 of the 6 microsecond digits are used, so precision is truncated to
            // milliseconds. For example "****0102030405.678901+060" gives the current year, 2
            // January, 03:04:05.678.
            tempString = dmtf.Substring(15, 3);
            if ("***" != tempString)
            {
                millisec = int.Parse(tempString);
            }

            //The UTC offset part of the string is not taken into account.
            // The result has DateTimeKind.Unspecified and no offset correction.
            return new DateTime(year, month, day, hour, minute, second, millisec);
        }
    }
}
