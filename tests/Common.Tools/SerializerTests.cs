using System;
using System.IO;
using System.Text;
using System.Xml;
using Common.Tools;
using GarsaVik.Common.Contracts.Client.TickService.DTO;
using GarsaVik.Common.Infrastructure.Interfaces.Tick;
using Xunit;

namespace Tests.CommonTools
{
    public class SerializerTests
    {
        private static object RoundTrip(object graph)
        {
            var serializer = new GateClosingDataContractSerializer();
            var stream = new MemoryStream();
            using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateTextWriter(stream, Encoding.UTF8, false))
            {
                serializer.WriteObject(writer, graph);
            }

            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream.ToArray(), XmlDictionaryReaderQuotas.Max))
            {
                reader.MoveToContent();
                return serializer.ReadObject(reader);
            }
        }

        [Fact]
        public void TicksGuidsAndStringsSurviveTheBinaryPackets()
        {
            var tick = new TickInfoDTO(Guid.NewGuid(), PriceType.Ask, new DateTime(2020, 3, 2, 9, 13, 40), 1.2345, 7.5, 42);
            var ticks = (TickInfoDTO[])RoundTrip(new[] { tick, new TickInfoDTO(Guid.NewGuid(), PriceType.Bid, DateTime.MinValue, 2, 3, 43) });

            Assert.Equal(2, ticks.Length);
            Assert.Equal(tick.ToString(), ticks[0].ToString());
            Assert.Equal(tick.Sequence, ticks[0].Sequence);
            Assert.Equal(43, ((TickInfoDTO)RoundTrip(ticks[1])).Sequence);
            var ids = new[] { Guid.NewGuid(), Guid.NewGuid() };
            Assert.Equal(ids, (Guid[])RoundTrip(ids));
            Assert.Equal("quote", (string)RoundTrip("quote"));
            Assert.Equal(99L, (long)RoundTrip(99L));
        }
    }
}
