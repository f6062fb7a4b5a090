/*
 * Encodes WCF message values as base64 text inside a single element and decodes them back.
 * WriteStartObject opens a base64Binary element. WriteObjectContent picks an encoder by the
 * value's runtime type and writes the encoded text. WriteEndObject closes the element. Every
 * payload starts with one type byte, followed by a fixed binary layout, a length-prefixed string
 * or a BinaryFormatter stream. ReadObject reverses this: it decodes the element's inner text and
 * dispatches on that first byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;

using GarsaVik.Common.Contracts.Client.TickService.DTO;
using NLog;

namespace Common.Tools
{
    public sealed class GateClosingDataContractSerializer : XmlObjectSerializer
    {
        /// <summary>
        /// Type tags written as the first byte of each payload; ReadObject and the writers must
        /// agree on every value.
        /// </summary>
        private const byte stringPacket = 0x40;
        private const byte objectPacket = 42;
        private const byte dateTimePacket = 1;
        private const byte tickCollectionPacket = 2;
        private const byte int64Packet = 3;
        private const byte guidCollectionPacket = 4;
        private const byte tickPacket = 5;
        /// <summary>
        /// One tick body as ReadTick consumes it: 16 guid bytes, a 4-byte price type and four
        /// 8-byte fields, giving 16 + 4 + 32 = 52.
        /// </summary>
        private const int guidSize = 16;
        private const int tickSize = 52;
        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        [System.Diagnostics.DebuggerStepThrough]
        public override bool IsStartObject(XmlDictionaryReader reader)
        {
            // Always true, so whatever element sits at the reader position is passed to ReadObject
            // without a name check.
            return true;
        }

        public override object ReadObject(XmlDictionaryReader reader, bool verifyObjectName)
        {
            // The element's text content, which is the base64 string produced by
            // WriteObjectContent.
            string text = reader.ReadInnerXml();
            byte[] startTimeBytes = Convert.FromBase64String(text);

            using (MemoryStream memoryStream = new MemoryStream(startTimeBytes))
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                // The first byte selects the layout, and the reader is left at the start of the
                // payload body.
                byte packageType = binaryReader.ReadByte();

                switch (packageType)
                {
                    case guidCollectionPacket:
                        return ReadGuidPackage(binaryReader);
                    case dateTimePacket: 
                        return ReadDateTimePackage(binaryReader);
                    case tickCollectionPacket: 
                        return ReadTickPackageCollection(binaryReader);
                    case int64Packet: 
                        return ReadInt64Package(binaryReader);
                    case tickPacket: 
                        return ReadTickPackage(binaryReader);
                    case objectPacket: 
                        return ReadObjectPackage(binaryReader);
                    case stringPacket: 
                        return ReadStringPackage(binaryReader);
                    default:
                        throw new ArgumentOutOfRangeException("packageType");
                }
            }
        }

        private static Guid[] ReadGuidPackage(BinaryReader br)
        {
            // Layout is a 4-byte count followed by 16 bytes per guid; a negative count makes the
            // array allocation throw.
            int num = br.ReadInt32();
            Guid[] array = new Guid[num];
            for (int i = 0; i < num; i++)
            {
                // If the data ends early, ReadBytes returns fewer than 16 bytes and the Guid
                // constructor throws.
                byte[] guidBytes = br.ReadBytes(guidSize);

                array[i] = new Guid(guidBytes);
            }
            return array;
        }

        private static DateTime ReadDateTimePackage(BinaryReader br)
        {
            long ticks = br.ReadInt64();
            return new DateTime(ticks);
        }

        private static long ReadInt64Package(BinaryReader br)
        {
            return br.ReadInt64();
        }

    /// <summary>
    /// Reads a tick body: 16 guid bytes, the price type as an int, the time as ticks, two doubles
    /// and a trailing long, 52 bytes in all.
    /// </summary>
    private static TickInfoDTO ReadTick(BinaryReader br)
        {
            byte[] guidBytes = br.ReadBytes(guidSize);
            Guid instrument = new Guid(guidBytes);
            var priceType = (GarsaVik.Common.Infrastructure.Interfaces.Tick.PriceType)br.ReadInt32();
            DateTime dateTime = new DateTime(br.ReadInt64());
            double bid = br.ReadDouble();
            double ask = br.ReadDouble();
            long serverTime = br.ReadInt64();
            return new TickInfoDTO(instrument, priceType, dateTime, bid, ask, serverTime);
        }

        private static TickInfoDTO ReadTickPackage(BinaryReader br)
        {
            return ReadTick(br);
        }

        private static TickInfoDTO[] ReadTickPackageCollection(BinaryReader br)
        {
            int num = br.ReadInt32();
            var array = new TickInfoDTO[num];
            for (int i = 0; i < num; i++)
            {
                array[i] = ReadTick(br);
            }
            return array;
        }

        /// <summary>
        /// The stream is already past the type byte, so the rest of the payload is the formatter's
        /// own stream.
        /// </summary>
        private static object ReadObjectPackage(BinaryReader br)
        {

            var binaryFormatter = new BinaryFormatter();

            return binaryFormatter.Deserialize(br.BaseStream);
        }

        public override void WriteEndObject(XmlDictionaryWriter writer)
        {
            writer.WriteEndElement();
        }

        private static string SerializeGuidCollection(ICollection<Guid> collection)
        {
            // The header is 1 type byte plus a 4-byte count, then 16 bytes per guid. For 3 guids
            // that gives 5 + 48 = 53 bytes, and the whole buffer is filled exactly.
            byte[] array = new byte[5 + collection.Count * 16];

            using (MemoryStream memoryStream = new MemoryStream(array))
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(guidCollectionPacket);

                binaryWriter.Write(collection.Count);

                foreach (Guid c in collection)
                {
                    binaryWriter.Write(c.ToByteArray());
                }

                // Encodes the fixed buffer that the writer filled in place.
                return Convert.ToBase64String(array);
            }
        }

        private static string SerializeDateTime(DateTime graph)
        {
            // One type byte plus the 8-byte Ticks value. Kind is not stored, so
            // ReadDateTimePackage returns a DateTime with Unspecified kind.
            byte[] array = new byte[9];

            using (MemoryStream memoryStream = new MemoryStream(array))
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(dateTimePacket);

                binaryWriter.Write(graph.Ticks);

                return Convert.ToBase64String(array);
            }
        }

        private static string SerializeObject(object graph)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                var serializer = new BinaryFormatter();

                serializer.Serialize(memoryStream, graph);

                byte[] graphBytes = memoryStream.ToArray();
                // One extra leading byte holds the type tag ahead of the formatter output.
                var array = new byte[graphBytes.Length + 1];

                using (MemoryStream array2Stream = new MemoryStream(array))
                using (BinaryWriter binaryWriter = new BinaryWriter(array2Stream))
                {
                    binaryWriter.Write(objectPacket); // Type = serialized object
                    binaryWriter.Write(graphBytes);

                    return Convert.ToBase64String(array);
                }
            }
        }

        /// <summary>
        /// The fixed 52-byte buffers in SerializeTick and SerializeTickCollection only fit while
        /// these six fields total 52 bytes. Anything larger makes the fixed-size MemoryStream throw
        /// on write.
        /// </summary>
        private static void WriteTick(TickInfoDTO graph, BinaryWriter bw)
        {
            bw.Write(graph.InstrumentID.ToByteArray());
            bw.Write( (int)graph.TickType );
            bw.Write(graph.Time.Ticks);
            bw.Write(graph.Price);
            bw.Write(graph.Volume);
            bw.Write(graph.Sequence);
        }

        private static string SerializeTickCollection(ICollection<TickInfoDTO> collection)
        {
            // 1 type byte, a 4-byte count, then 52 bytes per tick. For example, two ticks need 5 +
            // 104 = 109 bytes.
            byte[] array = new byte[5 + tickSize * collection.Count];

            using (MemoryStream memoryStream = new MemoryStream(array))
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(tickCollectionPacket); // Type = TickInfoDTO[]
                binaryWriter.Write(collection.Count);

                foreach (TickInfoDTO current in collection)
                {
                    WriteTick(current, binaryWriter);
                }

                return Convert.ToBase64String(array);
            }
        }

        private static string SerializeInt64Package(long packet)
        {
            byte[] array = new byte[9];

            using (MemoryStream memoryStream = new MemoryStream(array))
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(int64Packet); // Type = long

                binaryWriter.Write(packet);

                return Convert.ToBase64String(array);
            }
        }

        public override void WriteObjectContent(XmlDictionaryWriter writer, object graph)
        {
            logger.Debug("{0} Serializing. Object type is {1}. Object is {2}.",
                         graph);

            string text;

            // Fastest functionality with direct cast
            Guid[] graphGuids = graph as Guid[];
            TickInfoDTO[] graphTickCollection = graph as TickInfoDTO[];

            TickInfoDTO graphTick = graph as TickInfoDTO;

            // The order of these checks decides the tag. Arrays and TickInfoDTO are matched by
            // reference type, while DateTime, long and string are matched by exact type. So a
            // boxed int or a List<Guid> fails every check and falls through to SerializeObject.
            if (graphGuids != null)
            {
                text = SerializeGuidCollection(graphGuids);
            }
            else if (graph is DateTime)
            {
                text = SerializeDateTime((DateTime)graph);
            }
            else if (graphTickCollection != null)
            {
                text = SerializeTickCollection(graphTickCollection);
            }
            else if (graphTick != null)
            {
                text = SerializeTick(graphTick);
            }
            else if (graph is long)
            {
                text = SerializeInt64Package((long)graph);
            }
            else if (graph is string)
            {
                text = SerializeStringPacket((string)graph);
            }
            else
            {
                // Every other value goes here under the object tag, and a null graph also reaches
                // this branch.
                text = SerializeObject(graph);
            }

            writer.WriteString(text);
        }

        public override void WriteStartObject(XmlDictionaryWriter writer, object graph)
        {

            // The element name is fixed, and ReadObject never checks it.
            writer.WriteStartElement("base64Binary");
        }

        private static string SerializeStringPacket(string str)
        {
            // Uses a growable stream because the string's encoded length is not known in advance,
            // unlike the fixed-size packets.
            using (MemoryStream memoryStream = new MemoryStream())
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(stringPacket); // Type = string

                // BinaryWriter writes a 7-bit encoded length before the UTF-8 bytes, and
                // ReadString on the reading side consumes exactly that form.
                binaryWriter.Write(str);

                binaryWriter.Flush();

                memoryStream.Position = 0L;

                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        private static string SerializeTick(TickInfoDTO tick)
        {
            // 1 type byte plus one 52-byte tick body.
            byte[] array = new byte[53];

            using (MemoryStream memoryStream = new MemoryStream(array))
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                binaryWriter.Write(tickPacket);

                WriteTick(tick, binaryWriter);

                return Convert.ToBase64String(array);
            }
        }

        private static string ReadStringPackage(BinaryReader br)
        {
            return br.ReadString();
        }
    }
}
