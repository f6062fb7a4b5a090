using GarsaVik.Common.Contracts.Client.Resources;

namespace Client.Loader
{
    /// <summary>
    /// The contracts' localized strings (the error and validation texts) as a part of the MEF
    /// host's composition: composing it hands them the localization context, the program's culture,
    /// in which they read their texts.
    /// </summary>
    internal sealed class ContractsLocalizableStrings : LocalizableStrings
    {
    }
}
