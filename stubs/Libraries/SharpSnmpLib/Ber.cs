// Stand-in for the BER (ASN.1 Basic Encoding Rules) codec inside Lextm.SharpSnmpLib, which is not
// served on NuGet. Shared by the Messenger stand-in and the SNMP agent stand-in (stubs/Servers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Lextm.SharpSnmpLib
{
    /// <summary>
    /// Encodes and decodes the type-length-value items of an SNMP v1 message.
    /// </summary>
    internal static class Ber
    {
        public const byte Integer = 0x02;
        public const byte Octets = 0x04;
        public const byte Null = 0x05;
        public const byte Oid = 0x06;
        public const byte Sequence = 0x30;
        public const byte GetRequest = 0xA0;
        public const byte GetResponse = 0xA2;

        public static byte[] Tlv(byte tag, params byte[][] contents)
        {
            var content = contents.SelectMany(c => c).ToArray();
            var stream = new MemoryStream();
            stream.WriteByte(tag);
            if (content.Length < 0x80)
            {
                stream.WriteByte((byte)content.Length);
            }
            else
            {
                stream.WriteByte(0x82);
                stream.WriteByte((byte)(content.Length >> 8));
                stream.WriteByte((byte)content.Length);
            }
            stream.Write(content, 0, content.Length);
            return stream.ToArray();
        }

        public static byte[] Int(int value)
        {
            var bytes = BitConverter.GetBytes(value).Reverse().ToList();
            // Shortest two's complement form: drop leading bytes that only repeat the sign.
            while (bytes.Count > 1 && ((bytes[0] == 0 && bytes[1] < 0x80) || (bytes[0] == 0xFF && bytes[1] >= 0x80)))
            {
                bytes.RemoveAt(0);
            }
            return Tlv(Integer, bytes.ToArray());
        }

        public static byte[] ObjectId(uint[] ids)
        {
            var content = new List<byte> { (byte)(ids[0] * 40 + ids[1]) };
            foreach (var id in ids.Skip(2))
            {
                var sub = new List<byte> { (byte)(id & 0x7F) };
                for (var rest = id >> 7; rest > 0; rest >>= 7)
                {
                    sub.Insert(0, (byte)(0x80 | (rest & 0x7F)));
                }
                content.AddRange(sub);
            }
            return Tlv(Oid, content.ToArray());
        }

        /// <summary>
        /// Reads the item at <paramref name="pos"/>, moves past it and returns its content.
        /// </summary>
        public static byte[] Read(byte[] data, ref int pos, out byte tag)
        {
            tag = data[pos++];
            int length = data[pos++];
            if (length >= 0x80)
            {
                var count = length & 0x7F;
                length = 0;
                for (var i = 0; i < count; i++)
                {
                    length = (length << 8) | data[pos++];
                }
            }
            var content = new byte[length];
            Array.Copy(data, pos, content, 0, length);
            pos += length;
            return content;
        }

        /// <summary>
        /// The items inside a constructed item's content, as (tag, content) pairs.
        /// </summary>
        public static List<KeyValuePair<byte, byte[]>> Items(byte[] content)
        {
            var items = new List<KeyValuePair<byte, byte[]>>();
            for (var pos = 0; pos < content.Length;)
            {
                byte tag;
                var item = Read(content, ref pos, out tag);
                items.Add(new KeyValuePair<byte, byte[]>(tag, item));
            }
            return items;
        }

        public static int ToInt(byte[] content)
        {
            var value = content.Length > 0 && content[0] >= 0x80 ? -1 : 0;
            foreach (var b in content)
            {
                value = (value << 8) | b;
            }
            return value;
        }

        public static uint[] ToObjectId(byte[] content)
        {
            var ids = new List<uint> { (uint)content[0] / 40, (uint)content[0] % 40 };
            uint id = 0;
            foreach (var b in content.Skip(1))
            {
                id = (id << 7) | (uint)(b & 0x7F);
                if (b < 0x80)
                {
                    ids.Add(id);
                    id = 0;
                }
            }
            return ids.ToArray();
        }
    }
}
