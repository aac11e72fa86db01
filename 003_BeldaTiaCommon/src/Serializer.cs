using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace BeldaTia.Common
{
    /// <summary>
    /// Static helpers that read and write objects as XML files, with either XmlSerializer or
    /// DataContractSerializer. Every failure is traced as a warning and then rethrown, so callers
    /// still see the original exception.
    /// </summary>
    public class Serializer
    {
        /// <summary>
        /// Deserializes an object from a file
        /// </summary>
        /// <param name="filePath">The path containing the serialized object</param>
        /// <param name="type">The type of the object to deserialize</param>
        /// <returns>The deserialized object</returns>
        public static object DeserializeObject(string filePath, Type type)
        {
            object objectToReturn = null;
            // A missing file is not an error. The method returns null, just as it does when the
            // root element does not match the type.
            if(File.Exists(filePath))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(type);
                var reader = System.Xml.XmlReader.Create(filePath);

                try
                {
                    // CanDeserialize checks the root element against the type, so a file holding
                    // another type gives null instead of an exception.
                    if (serializer.CanDeserialize(reader))
                    {
                        objectToReturn = serializer.Deserialize(reader);
                    }
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to deserialize the object from path: {0}, type: {1}, exception: {2}", filePath, type, ex);
                    throw;
                }
                finally
                {
                    // Closing in finally releases the file handle even when deserialization
                    // throws.
                    reader.Close();
                }


            }
            return objectToReturn;
        }

        /// <summary>
        /// Serializes an object to a file
        /// </summary>
        /// <param name="objectToSerialize">The object to serialize</param>
        /// <param name="filePath">The path in which to store the serialized object</param>
        public static void SerializeObject(object objectToSerialize, string filePath)
        {
            // A null object writes nothing and leaves any existing file at filePath as it was.
            if (objectToSerialize != null)
            {
                // The serializer is built from the runtime type, so the file describes the actual
                // object rather than the declared parameter type.
                var serializer = new System.Xml.Serialization.XmlSerializer(objectToSerialize.GetType());

                var settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                settings.Indent = true;

                // XmlWriter.Create replaces any existing file at filePath, so a failed write can
                // leave a truncated file behind.
                var writer = XmlWriter.Create(filePath, settings);
                try
                {
                    serializer.Serialize(writer, objectToSerialize);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to serialize the object to path: {0}, type: {1}, exception: {2}", filePath, objectToSerialize.GetType(), ex);
                    throw;
                }
                finally
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Serializes an object using a data contract to a file
        /// </summary>
        /// <param name="objectToSerialize">The object to serialize</param>
        /// <param name="filePath">The path in which to store the serialized object</param>
        public static void SerializeObjectDataContract(object objectToSerialize, string filePath)
        {
            if (objectToSerialize != null)
            {
                var serializer = new DataContractSerializer(objectToSerialize.GetType());

                var settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                settings.Indent = true;

                var writer = XmlWriter.Create(filePath, settings);
                try
                {
                    serializer.WriteObject(writer, objectToSerialize);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to serialize the data contract object to path: {0}, type: {1}, exception: {2}", filePath, objectToSerialize.GetType(), ex);
                    throw;
                }
                finally
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// /// Deserializes an object using a data contract from a file
        /// </summary>
        /// <param name="filePath">The path containing the serialized object</param>
        /// <param name="type">The type of the object to deserialize</param>
        /// <returns>The deserialized object</returns>
        public static object DeserializeObjectDataContract(string filePath, Type type)
        {
            object objectToReturn = null;

            // A missing file gives null. Unlike DeserializeObject there is no root check first, so
            // a type mismatch throws instead of returning null.
            if (File.Exists(filePath))
            {
                var serializer = new DataContractSerializer(type);
                var reader = System.Xml.XmlReader.Create(filePath);
                try
                {
                    objectToReturn = serializer.ReadObject(reader);
                }
                catch (Exception ex)
                {
                    Log.Trace.TraceEvent(TraceEventType.Warning, 0, "Failed to deserialize the data contract object from path: {0}, type: {1}, exception: {2}", filePath, type, ex);
                    throw;
                }
                finally
                {
                    reader.Close();
                }
            }
            return objectToReturn;
        }
    }
}
