/*
 * WPF validation rule for a server path cell whose only test is whether one helper call on the
 * cell text throws. No exception gives a result built from true and an empty string, and any
 * exception gives a failed result carrying the localized error message.
 */
namespace Common.UI
{
    using GarsaVik.Client.LayoutControls;
    using ResourcesLocalization = GarsaVik.Client.LayoutControls.ResourcesLocalization;
    using System.Globalization;
    using System.Windows.Controls;

    /// <summary>
    /// Validation in DataGrid on server's path string.
    /// </summary>
    internal sealed class ServerPathValidationRule :
        ValidationRule
    {
        private string errorMessageArgument = ControlOptionsClientScope.FreeDatabase(19921);
        /// <summary>
        /// Validates and returns valid string result.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The cast is inside the try, so a non-string value is also reported as invalid
            // instead of escaping Validate.
            try
            {
                string paths = LineProviderClientScope.FreeDatabase((string)value);
            }
            catch
            {
                string exceptions = NetworkInvokerClientScope.FreeDatabase(ResourcesLocalization.Resources.FileExplorer_ErrorValidatorMessage, errorMessageArgument);
                return AspectListClientScope.FreeDatabase(false, exceptions);
            }

            return AspectListClientScope.FreeDatabase(true, "");
        }
    }
}
