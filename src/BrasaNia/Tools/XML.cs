/*
 * Wrappers around XmlSerializer that write objects to a file or a string and read them back as T.
 * Each call builds a new serializer, for the runtime type when serializing and for T when
 * deserializing.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BrasaNia.Tools
{
    public static class XML
    {
        public static void SerializeToFile(object data, string path)
        {
            // The runtime type is used, so a derived object is written with its own members; null
            // data throws here.
            var type = data.GetType();
            var serializer = new XmlSerializer(type);

            // StreamWriter overwrites any existing file at the path.
            using (TextWriter writer = new StreamWriter(path))
            {
                serializer.Serialize(writer, data);
            }
        }
        public static string Serialize(object data)
        {
            // Null data yields an empty string instead of XML.
            if (data == null) return string.Empty;

            var serializer = new XmlSerializer(data.GetType());
            using (var stringWriter = new StringWriter())
            using (var xmlWriter = XmlWriter.Create(stringWriter))
            {
                serializer.Serialize(xmlWriter, data);
                // The XML declaration reports utf-16, because that is the encoding StringWriter
                // exposes.
                return stringWriter.ToString();
            }
        }
        public static T Deserialize<T>(string data)
        {
            var serializer = new XmlSerializer(typeof(T));
            T result;
            using (TextReader reader = new StringReader(data))
            {
                result = (T)serializer.Deserialize(reader);
            }
            return result;
        }

        public static T DeserializeFromFile<T> (string path)
        {
            var serializer = new XmlSerializer(typeof(T));
            T result;
            using (XmlReader reader = XmlReader.Create(path))
            {
                result = (T)serializer.Deserialize(reader);
            }
            return result;
        }
    }
}
