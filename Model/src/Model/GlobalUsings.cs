// The error codes' localized descriptions: the attribute is 009's LocalizableDescriptionAttribute
// and the resource class is ErrorMessageResources, here under their other names.
global using ServerScopeFunctionType = GarsaVik.Client.Localization.LocalizableDescriptionAttribute;
global using PcitureCollectionFunctionType = global::Model.ErrorMessageResources;
