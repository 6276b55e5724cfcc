// Stand-in for the data types of Lextm.SharpSnmpLib (SNMP library, not served on NuGet): just the
// members 011 XServerSnmpWrapper uses.
using System;
using System.Linq;
using System.Text;

namespace Lextm.SharpSnmpLib
{
    public enum VersionCode
    {
        /// <summary>
        /// This stub defines only V1; the library's VersionCode also has V2 and V3.
        /// </summary>
        V1 = 0
    }

    /// <summary>
    /// A value carried in a variable binding.
    /// </summary>
    public interface ISnmpData
    {
    }

    public sealed class ObjectIdentifier : ISnmpData
    {
        internal readonly uint[] Ids;

        public ObjectIdentifier(string text)
        {
            Ids = text.Split('.').Select(uint.Parse).ToArray();
        }

        internal ObjectIdentifier(uint[] ids)
        {
            Ids = ids;
        }

        public override string ToString()
        {
            return string.Join(".", Ids);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ObjectIdentifier;
            return other != null && Ids.SequenceEqual(other.Ids);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public static bool operator ==(ObjectIdentifier left, ObjectIdentifier right)
        {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        public static bool operator !=(ObjectIdentifier left, ObjectIdentifier right)
        {
            return !(left == right);
        }
    }

    public sealed class OctetString : ISnmpData
    {
        internal readonly byte[] Raw;

        public OctetString(string text)
        {
            Raw = Encoding.UTF8.GetBytes(text);
        }

        internal OctetString(byte[] raw)
        {
            Raw = raw;
        }

        public override string ToString()
        {
            return Encoding.UTF8.GetString(Raw);
        }
    }

    public sealed class Integer32 : ISnmpData
    {
        private readonly int _value;

        /// <summary>
        /// Internal in this stub, whereas the library's Integer32(int) constructor is public.
        /// </summary>
        internal Integer32(int value)
        {
            _value = value;
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }

    public sealed class Null : ISnmpData
    {
        public override string ToString()
        {
            return "Null";
        }
    }

    /// <summary>
    /// One variable binding: an object identifier and its value (Null in a request).
    /// </summary>
    public sealed class Variable
    {
        public Variable(ObjectIdentifier id) : this(id, new Null())
        {
        }

        /// <summary>
        /// Internal in this stub, whereas the library's Variable(ObjectIdentifier, ISnmpData)
        /// constructor is public.
        /// </summary>
        internal Variable(ObjectIdentifier id, ISnmpData data)
        {
            Id = id;
            Data = data;
        }

        public ObjectIdentifier Id { get; private set; }

        public ISnmpData Data { get; private set; }
    }
}
