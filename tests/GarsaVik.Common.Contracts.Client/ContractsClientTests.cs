using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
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
    }
}
