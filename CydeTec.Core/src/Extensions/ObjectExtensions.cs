/*
 * Deep-copies an object graph in one of two ways: a BinaryFormatter round trip through an
 * in-memory stream, or a JSON round trip through Newtonsoft.Json.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;

namespace CydeTec.Core.Extensions
{
    public static class ObjectExtensions
    {
        public static T DeepClone<T>(this T original) where T : class
        {
            #region Guards

            // The check covers only the static type T, not the runtime type of original or the
            // types it references.
            if (!typeof(T).IsSerializable)
            {
                throw new ArgumentException("Cloned The type must be serializable.", "original");
            }

            #endregion

            var binaryFormatter = new BinaryFormatter();

            using (var memoryStream = new MemoryStream())
            {
                binaryFormatter.Serialize(memoryStream, original);
                // Rewinds so that deserialization reads from the first byte written.
                memoryStream.Seek(0, SeekOrigin.Begin);

                return (T)binaryFormatter.Deserialize(memoryStream);
            }
        }

        public static T DeepJsonClone<T>(this T original) where T : class
        {
            var json = JsonConvert.SerializeObject(original);
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
