using System.Text.RegularExpressions;

namespace GarsaVik.Client.UIX.States.Models
{
    /// <summary>
    /// The tag that a panel's caption carries for the type of the project file it shows, as in
    /// "Parameters (Indicator)": the file type (011's FileType: indicator, trading system, library)
    /// and the closing parenthesis. The two characters before the match, " (", belong to the tag;
    /// ModelTab removes them with it.
    /// </summary>
    internal static class PtcHelpers
    {
        public static readonly Regex ProjectFileTypeTagPattern = new Regex(@"(Indicator|System|Library)\)$");
    }
}
