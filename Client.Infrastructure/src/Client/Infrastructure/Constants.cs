using System.IO;

namespace Client.Infrastructure
{
	/// <summary>
	/// Names used when the error report's logs are zipped: the archive beside the logs, and the base of
	/// the parts' names in it.
	/// </summary>
	internal static class Constants
	{
		internal static readonly string NameOfArchive = Path.DirectorySeparatorChar + "logs.zip";

		internal const string BaseUriString = "/";
	}
}
