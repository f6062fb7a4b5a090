/*
 * Converts instances of a class type T to and from three forms: protobuf bytes through ProtoBuf,
 * UTF-8 JSON text through DataContractJsonSerializer, and a bars pack, which is that JSON
 * compressed with raw Deflate. The pack methods chain calls: SerializeBarsPack writes JSON and
 * hands the bytes to Direct, while DeserializeBarsPack first runs Inverse and then reads JSON from
 * the decompressed bytes. Data packed one way can only be read by the matching method. Direct and
 * Inverse also work on their own as byte-level helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using ProtoBuf;

namespace Proxy.Api.Helpers
{
    /// <summary>
    /// Сериализатор
    /// </summary>
    public static class Serializer<T> where T : class
    {
        /// <summary>
        /// Протобаф
        /// </summary>
        public static byte[] Serialize(T obj)
        {
            using (var mStream = new MemoryStream())
            {
                // The message is written without a length prefix, so Deserialize treats the whole
                // array as a single T.
                ProtoBuf.Serializer.Serialize(mStream, obj);
                return mStream.ToArray();
            }
        }

        /// <summary>
        /// Протобаф
        /// </summary>
        public static T Deserialize(byte[] obj)
        {
            using (var mStream = new MemoryStream(obj))
            {
                return ProtoBuf.Serializer.Deserialize<T>(mStream);
            }
        }

        /// <summary>
        /// Пак дефлейта
        /// </summary>
        public static byte[] SerializeBarsPack(T obj)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var mStream = new MemoryStream())
            {
                serializer.WriteObject(mStream, obj);

                return Direct(mStream.ToArray());
            }
        }

        /// <summary>
        /// Пак дефлейта
        /// </summary>
        public static T DeserializeBarsPack(byte[] obj)
        {
            // Decompress first; the bytes that come out are the UTF-8 JSON that SerializeBarsPack
            // wrote.
            var uncompressImageBytes = Inverse(ref obj);
            var dcjs = new DataContractJsonSerializer(typeof(T));
            using (MemoryStream mStream = new MemoryStream(uncompressImageBytes))
            {
                return (T)dcjs.ReadObject(mStream);
            }
        }

        /// <summary>
        /// Паковка на основе компрессии Deflate
        /// </summary>
        public static byte[] Direct(byte[] original)
        {
            using (MemoryStream output = new MemoryStream())
            {
                // Disposing the DeflateStream at the end of this block finishes the compressed
                // data, so output must be read only after the block closes.
                using (var dstream = new DeflateStream(output, CompressionMode.Compress))
                {
                    dstream.Write(original, 0, original.Length);
                    dstream.Flush();
                }
                // Disposing dstream also closed output, but MemoryStream.ToArray still returns the
                // buffered bytes after closing.
                byte[] result = output.ToArray();
                return result;
            }
        }

        /// <summary>
        /// Распаковка на основе компрессии Deflate
        /// </summary>
        public static byte[] Inverse(ref byte[] image)
        {
            byte[] uncompressImageBytes;
            using (MemoryStream cms = new MemoryStream(image))
            {
                using (MemoryStream ucms = new MemoryStream())
                {
                    // Expects raw Deflate data with no zlib or gzip header, the same as Direct
                    // produces; data in another format fails while copying.
                    using (DeflateStream ds = new DeflateStream(cms, CompressionMode.Decompress))
                    {
                        ds.CopyTo(ucms);
                        uncompressImageBytes = ucms.ToArray();
                    }
                }
            }
            return uncompressImageBytes;
        }

        /// <summary>
        /// Сериализация объекта в JSON
        /// </summary>
        /// <param name="obj">Объект сериализации</param>
        /// <returns>Возвращает строку формате JSON</returns>
        public static string SerializeJson(T obj)
        {
            using (var stream = new MemoryStream())
            {
                // The contract is built from T, not from the object's runtime type as in
                // RestSharpDataContractJsonSerializer, so passing a subclass of T requires it to
                // be registered as a known type.
                var dcjs = new DataContractJsonSerializer(typeof(T));
                dcjs.WriteObject(stream, obj);
                var bs = stream.ToArray();
                return Encoding.UTF8.GetString(bs, 0, bs.Length);
            }
        }

        /// <summary>
        /// Десериализация объекта из JSON
        /// </summary>
        /// <param name="json">Объект десериализации</param>
        /// <returns>Объект системы в формате T</returns>
        public static T DeserializeJson(string json)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                var dcs = new DataContractJsonSerializer(typeof(T));
                return (T)dcs.ReadObject(stream);
            }
        }
    }
}
