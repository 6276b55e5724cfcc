using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ProjectBase.Utils
{
    /// <summary>
    /// Writes and reads objects of one type as XML text with an <see cref="XmlSerializer"/>.
    /// </summary>
    /// <typeparam name="T">The type of the objects.</typeparam>
    public class XmlHelper<T>
    {
        private readonly XmlSerializer _serializer;
        private readonly XmlSerializerNamespaces _namespaces;

        public XmlHelper()
            : this(null, new Type[0])
        {
        }

        public XmlHelper(XmlSerializerNamespaces namespaces)
            : this(namespaces, new Type[0])
        {
        }

        /// <param name="namespaces">The prefixes written on the root element, or null.</param>
        /// <param name="extraTypes">Derived types the serializer must know.</param>
        public XmlHelper(XmlSerializerNamespaces namespaces, Type[] extraTypes)
        {
            _namespaces = namespaces;
            _serializer = new XmlSerializer(typeof(T), extraTypes);
        }

        /// <summary>
        /// Writes the object as XML text.
        /// </summary>
        /// <param name="obj">The object to write.</param>
        /// <param name="indent">True to indent the elements, false for one line.</param>
        public string Serialize(T obj, bool indent)
        {
            using (var text = new StringWriter())
            {
                using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = indent }))
                {
                    _serializer.Serialize(writer, obj, _namespaces);
                }
                return text.ToString();
            }
        }

        /// <summary>
        /// Reads an object from XML text.
        /// </summary>
        public T Deserialize(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)_serializer.Deserialize(reader);
            }
        }
    }
}
