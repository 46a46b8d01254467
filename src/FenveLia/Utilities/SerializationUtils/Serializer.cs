/*
 * Writes an object to an XML file and reads one back with XmlSerializer. Reading either throws on
 * failure or returns null, as the caller chooses.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace FenveLia.Utilities.SerializationUtils
{
    public static class Serializer
    {
        public static void SerializeXml(object oSerializationObject, string fullPath)
        {
            using (var writer = new StreamWriter(fullPath))
            {
                // The serializer is built from the object's runtime type, so a derived object is
                // written with its own members. A null object throws here.
                new XmlSerializer(oSerializationObject.GetType()).Serialize(writer, oSerializationObject);
            }
        }

        /// <summary>
        /// Returns null when catchExceptions is set and reading fails, or when useCanDeserializeToCheck is
        /// set and the file's root does not fit the type.
        /// </summary>
        public static object DeserializeXml(Type oSerializationClass, string fullPath, bool catchExceptions, bool useCanDeserializeToCheck)
        {
            try
            {
                var serializer = new XmlSerializer(oSerializationClass);
                using (var reader = XmlReader.Create(fullPath))
                {
                    // Only the root element is checked here, before any of the document is read.
                    if (useCanDeserializeToCheck && !serializer.CanDeserialize(reader))
                    {
                        return null;
                    }
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception) when (catchExceptions)
            {
                // When catchExceptions is false, the filter does not match, so a missing file or
                // bad XML reaches the caller.
                return null;
            }
        }
    }
}
