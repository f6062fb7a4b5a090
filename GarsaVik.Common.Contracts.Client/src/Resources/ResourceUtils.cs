/*
 * Extension helpers that turn enum values into localized descriptions and format decimals with the
 * shared lot display format.
 */
namespace GarsaVik.Common.Contracts.Client.Resources
{
    using System;
    using NLog;

    public static class ResourceUtils
    {
        public static string GetDescription(this Enum value)
        {
            var type = value.GetType();
            // The resource key joins the enum type name and member name with an underscore, so
            // BarPeriod.Hour gives BarPeriod_Hour.
            var key = string.Format("{0}_{1}", type.Name, Enum.GetName(type, value));
            try
            {
                // A null lookup is turned into the same exception as a missing resource, so both
                // cases are logged and return the raw key.
                return LocalizableStrings.GetString(key) ?? throw new System.Resources.MissingManifestResourceException(key);
            }
            catch (System.Resources.MissingManifestResourceException exception)
            {
                LogManager.GetCurrentClassLogger().ErrorException(string.Format("Missing description for {0}.{1}", type, value), exception);
                return key;
            }
        }

        public static string AsString(this decimal value)
        {
            return value.ToString(CultureNeutralResources.LotDisplayFormat);
        }

        public static string AsAbsString(this decimal value)
        {
            return Math.Abs(value).AsString();
        }
    }
}
