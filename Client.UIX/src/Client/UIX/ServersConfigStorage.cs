/*
 * Persists a list of server address strings for the current user in assembly-scoped isolated
 * storage, encrypted with DPAPI. SaveServerList deletes the existing file, joins the addresses
 * into one ASCII string with each entry ending in ';', encrypts it and writes it under
 * IProgramSettings.ConfigFileName. GetSavedServerList reverses those steps. When the file is
 * absent, reading first tries to copy a file of the same name from under a parent directory of the
 * store, found by reflection on a non-public field. Decryption or storage failures while reading
 * delete the file and return an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Client.ProgramSettings;
using NLog;

namespace Client.UIX
{
    sealed class ServersConfigStorage
    {
        private static readonly Logger _Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The same entropy goes into both Protect and Unprotect; data encrypted with one value can
        /// only be decrypted with that value by the same Windows user, otherwise Unprotect throws
        /// CryptographicException.
        /// </summary>
        private static readonly byte[] entropy = Encoding.ASCII.GetBytes("<ENTROPY_PLACEHOLDER>");

        /// <summary>
        /// ConfigFileName is read again on every call, so each method uses the current value.
        /// </summary>
        private readonly IProgramSettings _SettingsRepository;

        public ServersConfigStorage(IProgramSettings settingsProvider)
        {
            _SettingsRepository = settingsProvider;
        }

        #region Encryption

        /// <summary>
        ///     Encrypt specified data from list.
        /// </summary>
        /// <param name="data">Data, which will be encrypted.</param>
        /// <returns>Byte array encrypted with DPAPI for the current user or null, if Exception occurs.</returns>
        private static byte[] EncryptData(byte[] data)
        {
            // CurrentUser scope ties the result to the current Windows account. A
            // CryptographicException is logged and becomes a null return instead of propagating.
            try
            {
                return ProtectedData.Protect(data, entropy, DataProtectionScope.CurrentUser);
            }
            catch (CryptographicException ex)
            {
                _Logger.Error("Can't save configuration data, error encrypting data: \'{0}\'", ex);
                return null;
            }
        }

        /// <summary>
        ///     Description: Decrypt specified data from Byte array.
        /// </summary>
        /// <param name="data">Data, which will be decrypted.</param>
        /// <returns>Byte array decrypted with DPAPI for the current user.</returns>
        private static byte[] DecryptData(byte[] data)
        {
            // Data from another user or with other entropy fails here with CryptographicException,
            // which GetSavedServerList catches.
            return ProtectedData.Unprotect(data, entropy, DataProtectionScope.CurrentUser);
        }

        /// <summary>
        ///     Description: Convert specified data array to byte array.
        /// </summary>
        /// <param name="serverList">Data, which contain data addresses, which will be converted.</param>
        /// <returns>Converted byte array.</returns>
        private static byte[] ConvertToBytes(string serverList)
        {
            // ASCII gives one byte per character and replaces non-ASCII characters with '?', so
            // such addresses are not restored as written.
            ASCIIEncoding encoding = new ASCIIEncoding();

            return encoding.GetBytes(serverList);
        }

        /// <summary>
        ///     Description: Convert specified byte array to string.
        /// </summary>
        /// <param name="serverList">Data, which contain data addresses, which will be converted.</param>
        /// <returns>Converted string.</returns>
        private static string ConvertToString(byte[] serverList)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();

            // Inverse of ConvertToBytes; any byte above 127 decodes as '?'.
            return encoding.GetString(serverList);
        }

        #endregion Encryption

        /// <summary>
        ///     Description: Save specified data addresses to local configs file.
        /// </summary>
        /// <param name="serverList">Data, which contain data addresses, which will be saved.</param>
        public void SaveServerList(IEnumerable<string> serverList)
        {
            try
            {
                string appFileName = _SettingsRepository.ConfigFileName;

                // The old file is deleted before the new one is written, so if a later step fails
                // no saved list remains.
                ClearSavedConfig();

                // Reuses the input when it is already an IList, so it is enumerated only once;
                // otherwise it is copied once.
                IList<string> addressesList = (serverList as IList<string>) ?? serverList.ToList();
                _Logger.Debug(
                    @"Saving config to file(count = {0})",
                    addressesList.Count());

                using (var isoStore = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    // FileMode.Create makes a new file or truncates an existing one.
                    using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(appFileName, FileMode.Create,
                                                                                               FileAccess.Write,
                                                                                               isoStore))
                    {
                        // Each address is followed by ';', so ["a", "b"] becomes "a;b;"; an
                        // address that itself contains ';' comes back as two entries.
                        string serversForSave = "";
                        foreach (string address in addressesList)
                        {
                            serversForSave = serversForSave + address + @";";
                            _Logger.Debug(@"Saving server address '{0}'", address);
                        }

                        byte[] dataToEncrypt = ConvertToBytes(serversForSave);
                        var encryptedData = EncryptData(dataToEncrypt);

                        isoStream.Write(encryptedData, 0, encryptedData.Length);
                    }
                }
            }
            catch (IsolatedStorageException ex)
            {
                // Only IsolatedStorageException is handled; any other exception from the steps
                // above reaches the caller.
                _Logger.Error(@"Can't save configs to file: '{0}'", ex);
            }
        }

        /// <summary>
        ///     Description: Get saved data from local configs file and convert it to collection.
        /// </summary>
        /// <returns>Saved collection.</returns>
        public IEnumerable<string> GetSavedServerList()
        {
            _Logger.Debug(@"Getting saved server collection from file");
            var savedAddresses = new List<string>();
            string appFileName = _SettingsRepository.ConfigFileName;
            try
            {
                using (var isoStore = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    // A missing file triggers one attempt to copy the file from the parent
                    // directory; if it is still missing, the empty list is returned.
                    if (!isoStore.FileExists(appFileName))
                    {
                        _Logger.Debug(@"Att=Saved config file ({0}) is not present. Checking previous version config."
                                            , appFileName);
                        CopyPreviousVersionConfig(isoStore);
                        if (!isoStore.FileExists(appFileName)) return savedAddresses;
                    }

                    using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(appFileName, FileMode.Open,
                                                                                               FileAccess.Read, FileShare.Read, isoStore)
                        )
                    {
                        var encryptedData = new byte[isoStream.Length];

                        // The whole file is read in a single Read call into a buffer sized to the
                        // stream length.
                        isoStream.Read(encryptedData, 0, encryptedData.Length);

                        byte[] decryptedData = DecryptData(encryptedData);
                        if (decryptedData == null) return null;

                        string savedAddressess = ConvertToString(decryptedData);
                        // Splitting "a;b;" gives "a", "b" and a trailing empty string, which the
                        // loop skips.
                        string[] serversArray = savedAddressess.Split(new[] { ';' });

                        foreach (string address in serversArray)
                        {
                            if (String.IsNullOrEmpty(address)) continue;
                            savedAddresses.Add(address);
                        }
                    }
                }
            }
            catch (CryptographicException ex)
            {
                _Logger.Error(@"Can't get saved configs from file: '{0}'", ex);
                // Content that can't be decrypted is deleted so later reads don't fail the same
                // way; the returned list is empty.
                ClearSavedConfig();
            }
            catch (IsolatedStorageException ex)
            {
                _Logger.Error(@"Can't get saved configs from file: '{0}'", ex);
                // Storage errors also delete the file.
                ClearSavedConfig();
            }
            catch (Exception exception)
            {
                // Any other exception, including one from the copy step, is only logged, and the
                // file is kept.
                _Logger.Error(@"Can't get saved configs from file: '{0}'", exception);
            }

            _Logger.Debug(@"Saved config file  has {0} entries", savedAddresses.Count);
            return savedAddresses;
        }

        private void ClearSavedConfig()
        {
            // Deletes the saved file if it exists and logs, rather than throws, any failure, so it
            // can run inside the catch blocks above without escaping them.
            _Logger.Debug(@"Saving config to file(0 configs).");
            var appFileName = _SettingsRepository.ConfigFileName;
            try
            {
                using (var isoStore = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    if (isoStore.FileExists(appFileName))
                    {
                        isoStore.DeleteFile(appFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                _Logger.Error(@"Can't save configs to file: '{0}'", ex);
            }
        }

        /// <summary>
        /// Возвращает путь хранилища, прочитанный из его закрытого поля
        /// </summary>
        private static string GetStoreRootPath(IsolatedStorage isoStore)
        {
            // Reads a non-public instance field by name through reflection; if the runtime type
            // has no such field, an empty string is returned and callers treat that as no path.
            var fieldInfo = isoStore.GetType().GetField(@"m_InfoRef", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fieldInfo == null) return string.Empty;

            var rawValue = fieldInfo.GetValue(isoStore);
            // The string form of the field's value is used as the store's root directory.
            return rawValue.ToString();
        }

        /// <summary>
        /// Отрезает путь перед своей директорией
        /// </summary>
        private static string GetParentStorePath(IsolatedStorage isoStore)
        {
            var rawPath = GetStoreRootPath(isoStore);
            string path = string.Empty;
            if (!String.IsNullOrEmpty(rawPath))
            {
                // Keeps everything up to and including the character after the first
                // "Client.Main": for A\Client.Main\B, startIndex is 2 and the cut length is 2 + 11
                // + 1 = 14, giving A\Client.Main\. If the text is not found, or is found at
                // position 0, the result stays empty.
                int startIndex = rawPath.IndexOf(@"Client.Main", StringComparison.Ordinal);
                int stopIndex = 0;
                if (startIndex > 0)
                {
                    stopIndex = rawPath.Substring(0, startIndex + @"Client.Main".Length + 1).Length;
                }

                if (stopIndex > 0)
                {
                    path = rawPath.Substring(0, stopIndex);
                }
            }

            return path;
        }

        private void CopyPreviousVersionConfig(IsolatedStorage isoStore)
        {
            // Looks for a file with the configured name anywhere below the parent directory and
            // copies it into this store.
            string path = (GetParentStorePath(isoStore));
            string fullPath = string.Empty;
            // The search covers all subdirectories but only file names that start with
            // Client.Main.UI.Shell, so a match requires ConfigFileName to start with that prefix
            // too.
            var childFiles = Directory.GetFiles(path, @"Client.Main.UI.Shell*", SearchOption.AllDirectories).ToList();

            foreach (string rule in childFiles)
            {
                // The first file found with exactly the configured name is used.
                if (Path.GetFileName(rule) == _SettingsRepository.ConfigFileName)
                {
                    fullPath = rule;
                    break;
                }
            }

            // The file is copied to the store root path with the file name appended. If nothing
            // matched, fullPath is empty and File.Copy throws, which the general catch in
            // GetSavedServerList logs.
            File.Copy(fullPath, GetStoreRootPath(isoStore) + _SettingsRepository.ConfigFileName);
        }
    }
}
