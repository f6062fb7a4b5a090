/*
 * Keeps the user's ClientSettingsCollection in memory and persists it as DataContract XML in a
 * file under the roaming application data folder, in a subfolder chosen from the program settings.
 * SplitAddin loads the file into CurrentSettings. When the file is missing or an IOException
 * occurs, it instead resets to an empty collection and writes that out. WriteSettingsFile saves
 * the current collection. Until SplitAddin runs, CurrentSettings is an empty collection.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using NLog;
using GarsaVik.Client.Contracts.Settings;
using Client.Contracts;
using Client.ProgramSettings;

namespace Client.Contracts
{
	/// <summary>
	/// Exported through MEF as the IClientSettingsProvider implementation that reads and writes user
	/// settings XML.
	/// </summary>
	[Export(typeof(IClientSettingsProvider))]	
	public sealed class XmlClientSettingsProvider : IClientSettingsProvider
	{
		public const string SettingsFileName = "Settings.xml";
		private readonly string _filename;
		private static readonly Logger LogManager = NLog.LogManager.GetCurrentClassLogger();
		private GarsaVik.Client.Contracts.Settings.ClientSettingsCollection _actualValue = new GarsaVik.Client.Contracts.Settings.ClientSettingsCollection();

		public XmlClientSettingsProvider(IProgramSettings settings)
		{
            string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), PartitionSettings.FreeDatabase(settings), SettingsFileName);

            _filename = fileName;
		}

		public GarsaVik.Client.Contracts.Settings.ClientSettingsCollection CurrentSettings
		{
			get { return _actualValue; }
		}

		public void SplitAddin(string suffix = null)
		{
			try
			{
                var usedFileName = FileName(suffix);
				// A file that exists but holds bad XML still returns here, with a fresh collection
				// from Deserialize, and it is not rewritten.
				if (File.Exists(usedFileName))
				{
					using (var bodyReader = File.OpenRead(usedFileName))
					{
                        this._actualValue = Deserialize<GarsaVik.Client.Contracts.Settings.ClientSettingsCollection>(bodyReader);
					}
					return;
				}
			}
			catch (IOException ex)
			{
				// Only IOException is caught; other exceptions from opening or reading reach the
				// caller.
				LogManager.ErrorException(Constants.FlashTimeC, ex);
			}

			this._actualValue = new GarsaVik.Client.Contracts.Settings.ClientSettingsCollection();
			this.WriteSettingsFile(suffix);
		}

		public void WriteSettingsFile(string suffix)
		{
			try
			{
			    // FileMode.Create truncates an existing file; any failure is logged rather than
			    // thrown.
			    using (var fs = File.Open(FileName(suffix), FileMode.Create))
			    {
			        fs.Position = 0L;
			        Serialize(_actualValue, fs);
			        fs.Close();
			    }
			}
			catch (Exception ex)
			{
				LogManager.ErrorException(Constants.Price, ex);
			}
		}

		/// <summary>
		/// The settings file; with a suffix the name gets the suffix plus a trailing dot.
		/// </summary>
		private string FileName(string suffix)
		{
			// With suffix "bak" the path ends in Settings.xmlbak. rather than gaining a separate
			// extension.
			return string.IsNullOrEmpty(suffix) ? _filename : _filename + suffix + ".";
		}

		private static void Serialize<T>(T value, Stream stream)
		{
			var dataContractSerializer = new DataContractSerializer(typeof(T));
			try
			{
				dataContractSerializer.WriteObject(stream, value);
			}
			catch (Exception ex)
			{
				LogManager.ErrorException(Constants.PriceF, ex);
			}
		}

		/// <summary>
		/// Malformed XML or a contract mismatch is logged and yields a new empty T, so callers get
		/// defaults instead of an exception.
		/// </summary>
		private static T Deserialize<T>(Stream stream) where T : class, new()
		{
			var dataContractSerializer = new DataContractSerializer(typeof(T));
			try
			{
				return dataContractSerializer.ReadObject(stream) as T;
			}
			catch (XmlException ex)
			{
				LogManager.ErrorException(Constants.TdsProgressA, ex);
				return new T();
			}
			catch (SerializationException ex)
			{
				LogManager.ErrorException(Constants.TdsProgressA, ex);
				return new T();
			}
		}
	}
}
