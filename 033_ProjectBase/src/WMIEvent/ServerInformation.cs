using System;
using System.Net;

namespace ProjectBase.WMIEvent
{
    /// <summary>
    /// Contains information about a mirror server.
    /// </summary>
    public class ServerInformation : IEquatable<ServerInformation>
    {
        /// <summary>
        /// Gets the name of this Server.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the instance name relating to this server.
        /// </summary>
        public string Instance { get; private set; }

        /// <summary>
        /// Gets the inet address of the server.
        /// </summary>
        public IPAddress NetAddress { get; private set; }

        /// <summary>
        /// Constrctors
        /// </summary>
        /// <param name="name">The name of the desired server</param>
        /// <param name="instance">The instance relating to the server.</param>
        /// <param name="netAddress">The inet address of the server.</param>
        public ServerInformation(string name, string instance, IPAddress netAddress)
        {
            // NetAddress may be null, and MirrorMonitor always passes null.
            Name = name;
            Instance = instance;
            NetAddress = netAddress;
        }

        /// <summary>
        /// Gets a string representation of this object.
        /// </summary>
        /// <returns>The string representation of this object.</returns>
        public override string ToString()
        {
            // For example a server "srv" with instance "inst" and no address gives
            // \\srv\inst,[NetAddress: ].
            return string.Format(@"\\{0}\{1},[NetAddress: {2}]", Name, Instance, NetAddress);
        }
        #region Equality Members

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="obj"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="obj">An object to compare with this object.</param>
        public bool Equals(ServerInformation obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Names are compared case-sensitively. NetAddress takes part, so the same name and
            // instance with and without an address are not equal.
            return Equals(obj.Name, Name) && Equals(obj.Instance, Instance) && Equals(obj.NetAddress, NetAddress);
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
            // The exact type is required, so derived instances never compare equal.
            if (obj.GetType() != typeof(ServerInformation))
            {
                return false;
            }
            return Equals((ServerInformation)obj);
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
            // Overflow in the multiply is allowed to wrap. The fields match those in Equals.
            unchecked
            {
                int result = (Name != null ? Name.GetHashCode() : 0);
                result = (result * 397) ^ (Instance != null ? Instance.GetHashCode() : 0);
                result = (result * 397) ^ (NetAddress != null ? NetAddress.GetHashCode() : 0);
                return result;
            }
        }

        /// <summary>
        /// Determines if two object are equals.
        /// </summary>
        /// <param name="left">First object to compare</param>
        /// <param name="right">Second object to compare</param>
        /// <returns>True if objects are equals, else False.</returns>
        public static bool operator ==(ServerInformation left, ServerInformation right)
        {
            // object.Equals handles null on either side before calling the override.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines if two object are different.
        /// </summary>
        /// <param name="left">First object to compare</param>
        /// <param name="right">Second object to compare</param>
        /// <returns>True if objects are different, else False.</returns>
        public static bool operator !=(ServerInformation left, ServerInformation right)
        {
            return !Equals(left, right);
        }
        #endregion
    }
}
