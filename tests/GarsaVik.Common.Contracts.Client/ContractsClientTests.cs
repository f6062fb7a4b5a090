using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using GarsaVik.Common.Contracts.Client.DTO;
using GarsaVik.Common.Contracts.Client.Errors;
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
        public void EnumValueWithoutDescriptionGivesItsKey()
        {
            Compose();

            Assert.Equal("TradingErrorCode_MaxLotViolated", TradingErrorCode.MaxLotViolated.GetDescription());
        }

        [Fact]
        public void InstrumentKeepsItsStampWhenSentBack()
        {
            var serializer = new DataContractSerializer(typeof(InstrumentDTO));
            var fromServer = "<InstrumentDTO xmlns=\"http://schemas.datacontract.org/2004/07/GarsaVik.Common.Contracts.Client.DTO\">"
                + "<Timestamp>AAAAAAAAB9E=</Timestamp></InstrumentDTO>";
            var loaded = (InstrumentDTO)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(fromServer)));

            var stream = new MemoryStream();
            serializer.WriteObject(stream, loaded);
            stream.Position = 0;
            var sentBack = (InstrumentDTO)serializer.ReadObject(stream);

            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 7, 209 }, sentBack.Timestamp);
        }
    }
}
