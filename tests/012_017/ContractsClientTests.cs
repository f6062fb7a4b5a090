using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Errors.DTO;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Resources;
using Xunit;

namespace Tests.ContractsClient
{
    public class ContractsClientTests
    {
        private sealed class Context : ILocalizationContext
        {
            public int GetLCID() { return 1049; }
        }

        // LocalizableStrings takes its culture through a MEF import, as its host composes it.
        private static void Compose()
        {
            var container = new CompositionContainer();
            container.ComposeExportedValue<ILocalizationContext>(new Context());
            container.SatisfyImportsOnce(new LocalizableStrings());
        }

        [Fact]
        public void LocalizedTextComesFromTheEmbeddedStrings()
        {
            Compose();

            Assert.Equal("Validation error", LocalizableStrings.ValidationError);
            Assert.Equal("1.5", (-1.5m).AsAbsString());
        }

        [Fact]
        public void EnumValueWithoutDescriptionGivesItsKey()
        {
            Compose();

            Assert.Equal("TradingErrorCode_MaxLotViolated", TradingErrorCode.MaxLotViolated.GetDescription());
        }

        [Fact]
        public void ServerErrorCarriesItsCodeAcrossTheWire()
        {
            var exception = new ExceptionWithDetail<TradingErrorCode>(TradingErrorCode.MaxLotViolated, "too many lots");
            var serializer = new DataContractSerializer(typeof(ExceptionWithDetailDTO<TradingErrorCode>));
            var stream = new MemoryStream();

            serializer.WriteObject(stream, new ExceptionWithDetailDTO<TradingErrorCode>(exception));
            stream.Position = 0;
            var dto = (ExceptionWithDetailDTO<TradingErrorCode>)serializer.ReadObject(stream);

            Assert.Equal(TradingErrorCode.MaxLotViolated, dto.Detail);
            Assert.Equal("too many lots", dto.Message);
            Assert.Equal(exception.ID, dto.ID);
        }
    }
}
