namespace Proxy.Api.Helpers
{
    using System;
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Text;

    using ProtoBuf;

    /// <summary>
    /// It's a class which is used for serialization.
    /// </summary>
    public static class Serializer<T>
        where T : class
    {
        /// <summary>
        /// It's a method which is used for serialization of entity
        /// </summary>
        /// <param name="obj"> It's an entity which should be serialized </param>
        /// <returns> Bytes of entity </returns>
        public static byte[] Serialize(T obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // T must carry protobuf-net contract attributes, or protobuf-net throws at run
                // time.
                Serializer.Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// It's a method which is used for deserialization.
        /// </summary>
        /// <param name="obj"> Entity which should be deserialized. </param>
        /// <returns> It's entity after deserialization. </returns>
        public static T Deserialize(byte[] obj)
        {
            using (MemoryStream ms = new MemoryStream(obj))
            {
                return Serializer.Deserialize<T>(ms);
            }
        }

        /// <summary>
        /// It's method which is use for serialization down to bytes and deflating.
        /// </summary>
        /// <param name="obj"> It's dto which should be serialized. </param>
        /// <returns> It's serialized dto. </returns>
        public static byte[] SerializeBarsPack(T obj)
        {
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
            using (var ms = new MemoryStream())
            {
                ser.WriteObject(ms, obj);
                // Bar packs are JSON deflated with raw DEFLATE, with no zlib or gzip header; the
                // reader must use DeflateStream, as Inverse does.
                return Direct(ms.ToArray());
            }
        }

        /// <summary>
        /// It's method which is use for deflating and deserializing.
        /// </summary>
        /// <param name="obj"> It's dto which should be deserialized. </param>
        /// <returns> It's deserialized dto. </returns>
        public static T DeserializeBarsPack(byte[] obj)
        {
            // The input must be the exact output of SerializeBarsPack: first inflate, then parse
            // the JSON.
            byte[] image = Inverse(ref obj);
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
            using (var ms = new MemoryStream(image))
            {
                return (T)ser.ReadObject(ms);
            }
        }

        /// <summary>
        /// It's a method which is used for deflating of bytes
        /// </summary>
        /// <param name="original"> It's bytes which should be deflated </param>
        /// <returns> Deflated bytes </returns>
        public static byte[] Direct(byte[] original)
        {
            using (var compressedStream = new MemoryStream())
            {
                using (var zipStream = new System.IO.Compression.DeflateStream(compressedStream, System.IO.Compression.CompressionMode.Compress))
                {
                    zipStream.Write(original, 0, original.Length);
                    zipStream.Flush();
                }
                var zippedDataContent = compressedStream.ToArray();
                return zippedDataContent;
            }
        }

        /// <summary>
        /// It's a method which is used for inflating of deflated bytes.
        /// </summary>
        /// <param name="image"> Bytes which should be inflated. </param>
        /// <returns> Inflated bytes. </returns>
        public static byte[] Inverse(ref byte[] image)
        {
            byte[] buffer;
            using (var stream = new MemoryStream(image))
            using (var deflate = new MemoryStream())
            using (var zipStream = new System.IO.Compression.DeflateStream(stream, System.IO.Compression.CompressionMode.Decompress))
            {
                // Reads to the end of the stream; corrupt or non-DEFLATE input throws an
                // InvalidDataException.
                zipStream.CopyTo(deflate);
                buffer = deflate.ToArray();
            }

            return buffer;
        }

        /// <summary>
        /// Serializes object into the Json string.
        /// </summary>
        /// <param name="obj">Object to serialize.</param>
        /// <returns>Json string.</returns>
        public static string SerializeJson(T obj)
        {
            using (var ms = new MemoryStream())
            {
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
                ser.WriteObject(ms, obj);
                byte[] json = ms.ToArray();
                return Encoding.UTF8.GetString(json, 0, json.Length);
            }
        }

        /// <summary>
        /// Deserializes json string into the object.
        /// </summary>
        /// <param name="json">Object to deserialize.</param>
        /// <returns>Object.</returns>
        public static T DeserializeJson(string json)
        {
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
                return (T)ser.ReadObject(ms);
            }
        }
    }
}
