namespace Client.Contracts
{
	/// <summary>
	/// Messages that XmlClientSettingsProvider logs when the user settings file cannot be read or written.
	/// </summary>
	internal static class Constants
	{
		internal const string FlashTimeC = "Cannot read the user settings file";

		internal const string Price = "Cannot save the user settings file";

		internal const string PriceF = "Cannot serialize the user settings";

		internal const string TdsProgressA = "Cannot deserialize the user settings";
	}
}
