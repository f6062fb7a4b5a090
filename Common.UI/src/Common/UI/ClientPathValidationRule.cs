/*
 * WPF validation rule for a client path cell: the cell text goes through one helper call, the
 * output is checked against invalidCharsRegex, and the cell is valid only when that check returns
 * false. A true result from the check and an exception inside the try both lead to the same failed
 * result. That failed result carries FileExplorer_ErrorValidatorMessage combined with
 * errorMessageArgument.
 */
namespace Common.UI
{
    using GarsaVik.Client.LayoutControls;
    using ResourcesLocalization = GarsaVik.Client.LayoutControls.ResourcesLocalization;
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows.Controls;

    /// <summary>
    /// Validation in DataGrid on client's path string.
    /// </summary>
    internal sealed class ClientPathValidationRule :
        ValidationRule
    {
        private string errorMessageArgument = ControlOptionsClientScope.FreeDatabase(19921);
        /// <summary>
        /// File name chars regular expression.
        /// </summary>
        private Regex invalidCharsRegex = new Regex(MenuItemResolverClientScope.FreeDatabase(ControlOptionsClientScope.FreeDatabase(19954), EmulatorTokenClientScope.FreeDatabase(String.Join("", StubOptionsClientScope.FreeDatabase())), ControlOptionsClientScope.FreeDatabase(19957)));

        /// <summary>
        /// Validates and returns valid string result.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The cast sits outside the try, so a non-string value throws out of Validate instead
            // of producing a failed result, while null passes the cast.
            String client = (String)value;
            String paths;
            try
            {
                paths = QueueStackClientScope.FreeDatabase(client);

                if (!AssemblyAttributeClientScope.FreeDatabase(invalidCharsRegex, paths))
                {
                    return AspectListClientScope.FreeDatabase(true, "");
                }
            }
            catch
            {
            }
            string exceptions = NetworkInvokerClientScope.FreeDatabase(ResourcesLocalization.Resources.FileExplorer_ErrorValidatorMessage, errorMessageArgument);
            return AspectListClientScope.FreeDatabase(false, exceptions);
        }
    }
}
