using System.IO;
using System.Xml.Serialization;

namespace ProjectBase.Utils
{
    /// <summary>
    /// Deep copies of XML-serializable objects.
    /// </summary>
    public static class Copier
    {
        /// <summary>
        /// Returns a deep copy of the object, made by writing and reading it with an
        /// <see cref="XmlSerializer"/>.
        /// </summary>
        public static T Clone<T>(T source)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.Serialize(stream, source);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
