using System.ComponentModel.Composition;
using System.Globalization;
using GarsaVik.Common.Contracts.Client.Global;

namespace Model.Client
{
    /// <summary>
    /// The culture the program runs in; previousOutput holds its name for the code that formats
    /// dates and numbers with it. Exported as the localization context, whose LCID selects the
    /// culture of the contracts' localized strings.
    /// </summary>
    [Export(typeof(ILocalizationContext))]
    public sealed class ProgramCulture : ILocalizationContext
    {
        public ProgramCulture(string cultureName)
        {
            previousOutput = cultureName;
        }

        public static string previousOutput;

        public int GetLCID()
        {
            return CultureInfo.GetCultureInfo(previousOutput).LCID;
        }
    }
}
