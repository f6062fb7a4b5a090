using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input;
using Xunit;

namespace Tests.TradeContracts
{
    public class TradeInputTests
    {
        // The request body as the client's serializer writes it and the REST service reads it back.
        private static T RoundTrip<T>(T dto, out string json)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, dto);
                json = Encoding.UTF8.GetString(stream.ToArray());
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void ClosedPositionsRequestTravelsWithInvariantUtcDates()
        {
            var start = new DateTime(2020, 3, 1, 10, 30, 0, DateTimeKind.Local);
            var positionId = Guid.NewGuid();
            var dto = new PositionCloseInfoInputDTO
            {
                DateStart = start,
                ServerAnswerType = PositionCloseInfoInputDTO.Includes.Position,
                PositionId = positionId,
                TimeStampPositions = 42
            };

            var read = RoundTrip(dto, out var json);

            Assert.Contains("\"dateStart\":\"03\\/01\\/2020 10:30:00\"", json);
            Assert.Contains("\"dateEnd\":\"\"", json);
            Assert.Contains("\"serverAnswerType\":1", json);
            Assert.Equal(start, read.DateStart);
            Assert.Equal(DateTimeKind.Utc, read.DateStart.Value.Kind);
            Assert.Null(read.DateEnd);
            Assert.Equal(positionId, read.PositionId);
            Assert.Equal(42, read.TimeStampPositions);
        }
    }
}
