using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using GarsaVik.Common.Contracts.Client.Resources;
using Model.Client;
using Xunit;

namespace Tests.TradeModel
{
    /// <summary>The program's culture, which the MEF host composes as the contracts' localization context.</summary>
    public class CultureTests
    {
        [Fact]
        public void ProgramCultureIsTheLocalizationContextOfTheContractsStrings()
        {
            var culture = new ProgramCulture("en-US");
            new CompositionContainer().ComposeParts(culture, new LocalizableStrings());

            Assert.Equal("en-US", ProgramCulture.previousOutput);
            Assert.Equal(1033, culture.GetLCID());
            Assert.Equal("Validation error", LocalizableStrings.ValidationError);
        }
    }
}
