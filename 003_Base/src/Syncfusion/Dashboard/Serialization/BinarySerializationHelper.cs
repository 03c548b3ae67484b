using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Syncfusion.Dashboard.Serialization
{
    /// <summary>
    /// Copies objects through their binary form (a detached deep copy of a [Serializable] object
    /// graph): the object is written to a stream, the stream's content is taken as a stream of its
    /// own, and the object is read back from it.
    /// </summary>
    public static class BinarySerializationHelper
    {
        /// <summary>Writes the object, in its binary form, to the stream.</summary>
        public static void Serialize(Stream stream, object value)
        {
            new BinaryFormatter().Serialize(stream, value);
        }

        /// <summary>Returns the rest of the stream (an object in its binary form) as a memory stream positioned at its start.</summary>
        public static object DeserializeFromBinaryStream(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            return copy;
        }

        /// <summary>Reads the object written by <see cref="Serialize"/> from the memory stream.</summary>
        public static T GetSerializableObject<T>(MemoryStream stream)
        {
            stream.Position = 0;
            return (T)new BinaryFormatter().Deserialize(stream);
        }
    }
}
