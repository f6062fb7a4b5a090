/*
 * Checks whether the server offers a newer program version and newer rating files. IsUpdate reads
 * a version text from mainPath and compares it with the running assembly's version. On some
 * network errors it falls back to backupPath, and on I/O errors it retries through RetryUpdate.
 * IsRatingUpdateNeeded runs CheckRatingUpdate on the thread pool. That method probes the server
 * with IsClientOnline, reads a remote timestamp, and inspects two local rating files, which use
 * the same names that VersionChecker downloads into.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using GarsaVik.Client.Infrastructure.Protobuf;
using NLog;

namespace Client.UIX
{
    /// <summary>
    /// Статичный класс, содержащий методы для проверки версии программы и файлов рейтинга
    /// </summary>
    internal static class VersionReader
    {
        public const string InfoFile = "info.rac";
        private static string _folderName;
        /// <summary>
        /// Static and changed only by RetryUpdate, which only increments it, so its retries are
        /// shared by every IsUpdate call in the process.
        /// </summary>
        private static int _attempt;
        private static readonly Logger Logger = BookmarkSiteTreeNodeEditor.FreeDatabase();

        /// <summary>
        /// Загрузка файла с проверкой возможности загрузки
        /// </summary>
        /// <param name="newVersion">Версия, указанная в файле</param>
        /// <param name="mainPath">Адрес, по которому находится файл(путь к него)</param>
        /// <param name="backupPath">Резервный адрес, по которому находится файл(путь к него)</param>
        public static bool? IsUpdate(out Version newVersion, ref string mainPath, ref string backupPath)
        {
            // Result is three-valued. True or false comes from comparing fileVersion with
            // assemblyVersion. Null means no version text was read, the two paths matched, or
            // retries ran out. False is also returned when either version fails to parse or a
            // WebException has another status. newVersion stays null on every path except a
            // successful comparison.
            newVersion = null;
            try
            {
                TemplateTokenTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(1280));
                using (var client = MenuTreeNodeEditor.FreeDatabase())
                {
                    // Получить содержимое файла
                    string content;
                    using (var stream = DatabaseSettingsTreeNodeEditor.FreeDatabase(client, WindowProviderTreeNodeEditor.FreeDatabase(mainPath)))
                    {
                        if (stream == null)
                        {
                            return null;
                        }
                        using (var reader = QueueInfoTreeNodeEditor.FreeDatabase(stream))
                        {
                            content = PartitionLayoutTreeNodeEditor.FreeDatabase(reader);
                        }
                    }
                    // A null stream or null content returns null rather than false, which keeps
                    // "nothing read" apart from "no update".
                    if (content == null)
                    {
                        return null;
                    }

                    string assemblyVersionText = OptionsInvokerTreeNodeEditor.FreeDatabase(DeviceTreeTreeNodeEditor.FreeDatabase(ConfigLoaderTreeNodeEditor.FreeDatabase(MemoryDictionaryTreeNodeEditor.FreeDatabase())));
                    TemplateTokenTreeNodeEditor.FreeDatabase(Logger, VectorSettingsTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(1333), assemblyVersionText, MemoryTreeTreeNodeEditor.FreeDatabase(1366), content));
                    Version fileVersion = null;
                    Version assemblyVersion = null;
                    // newVersion is set only when both texts parse. A parse failure leaves it null
                    // and returns false after logging.
                    if (MemoryListTreeNodeEditor.FreeDatabase(content, ref fileVersion))
                    {
                        if (MemoryListTreeNodeEditor.FreeDatabase(assemblyVersionText, ref assemblyVersion))
                        {
                            newVersion = fileVersion;
                            return ProcessStackTreeNodeEditor.FreeDatabase(fileVersion, assemblyVersion);
                        }
                    }
                    AspectLoaderTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(1403));
                }
            }
            catch (WebException webException)
            {
                EmulatorManagerTreeNodeEditor.FreeDatabase(Logger, MenuManagerTreeNodeEditor.FreeDatabase(webException), webException);

                // Only these three statuses switch to the backup; other web errors fall through to
                // return false. mainPath is passed by ref, so the caller sees it replaced by
                // backupPath. The recursive call then receives two identical strings for the
                // comparison made before the switch.
                if (ProjectConverterTreeNodeEditor.FreeDatabase(webException) == WebExceptionStatus.NameResolutionFailure || ProjectConverterTreeNodeEditor.FreeDatabase(webException) == WebExceptionStatus.ConnectFailure
                    || ProjectConverterTreeNodeEditor.FreeDatabase(webException) == WebExceptionStatus.ProtocolError)
                {
                    if (ActionTokenTreeNodeEditor.FreeDatabase(mainPath, backupPath))
                    {
                        return null;
                    }
                    else
                    {
                        mainPath = backupPath;
                        return IsUpdate(out newVersion, ref mainPath, ref backupPath);
                    }
                }
            }
            catch (IOException ioException)
            {
                EmulatorManagerTreeNodeEditor.FreeDatabase(Logger, MenuManagerTreeNodeEditor.FreeDatabase(ioException), ioException);
                // An IOException retries with the same mainPath.
                return RetryUpdate(out newVersion, ref mainPath, ref backupPath);
            }
            return false;
        }

        public static async Task<bool> IsRatingUpdateNeeded(string path)
        {
            // Moves the blocking network and file work of CheckRatingUpdate off the calling
            // thread.
            bool result = await Task.Run(() => CheckRatingUpdate(path));
            return result;
        }

        // Проверка, есть ли интернет подключение с доступом к нужному ресурсу
        public static bool IsClientOnline(string url)
        {
            // Only a status of OK counts as online. Any exception while getting the response gives
            // false, and a response that was obtained is released in finally.
            bool isOnline = false;
            HttpWebResponse response = null;
            HttpWebRequest request = (HttpWebRequest)ActivityOptionsTreeNodeEditor.FreeDatabase(url);
            AddinEventArgsTreeNodeEditor.FreeDatabase(request, MemoryTreeTreeNodeEditor.FreeDatabase(1438));
            ProjectCollectionTreeNodeEditor.FreeDatabase(request, 30000);
            AddinTypeTreeNodeEditor.FreeDatabase(request, false);
            try
            {
                response = (HttpWebResponse)EmulatorTreeNodeEditor.FreeDatabase(request);
                isOnline = EmulatorSetTreeNodeEditor.FreeDatabase(response) == HttpStatusCode.OK;
            }
            catch
            {
                isOnline = false;
            }
            finally
            {
                if (response is not null)
                {
                    ResourceContextTreeNodeEditor.FreeDatabase(response);
                }
            }
            return isOnline;
        }

        private static bool? RetryUpdate(out Version newVersion, ref string mainPath, ref string backupPath)
        {
            // Counts 0, 1 and 2 each allow one more attempt; at 3 the method returns null. So a
            // process retries at most three times in total.
            if (_attempt >= 3)
            {
                newVersion = null;
                return null;
            }
            _attempt++;
            return IsUpdate(out newVersion, ref mainPath, ref backupPath);
        }

        private static bool CheckRatingUpdate(string path)
        {
            // Also stores the folder name in the static _folderName. mainFile and versionFile use
            // the same name values as VersionChecker's downloadFile and asyncFile, and the remote
            // url uses mainFile's name.
            _folderName = StreamAttributeTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(1040));
            string mainFile = ProjectClientScope.FreeDatabase(GroupAttributeTreeNodeEditor.FreeDatabase(Environment.SpecialFolder.ApplicationData), _folderName, MemoryTreeTreeNodeEditor.FreeDatabase(1081));
            string versionFile = ProjectClientScope.FreeDatabase(GroupAttributeTreeNodeEditor.FreeDatabase(Environment.SpecialFolder.ApplicationData), _folderName, MemoryTreeTreeNodeEditor.FreeDatabase(1098));
            string url = AssistantTableTreeNodeEditor.FreeDatabase(path, MemoryTreeTreeNodeEditor.FreeDatabase(1081));
            // The server is probed twice. If both probes fail the method returns false, the same
            // result as an up-to-date rating.
            if (!IsClientOnline(url))
            {
                AspectLoaderTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(32681));
                if (!IsClientOnline(url))
                {
                    AspectLoaderTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(32786));
                    return false;
                }
            }
            DateTime content;
            try
            {
                using (var client = MenuTreeNodeEditor.FreeDatabase())
                {
                    using (Stream stream = OutlineScopeClientScope.FreeDatabase(client, url))
                    {
                        // The remote file is read as a DateTime timestamp, and any failure in
                        // fetching or reading it also returns false.
                        content = ProtobufOperations.DeserializeStream(stream);
                    }
                }
            }
            catch
            {
                AspectLoaderTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(32891));
                return false;
            }

            // From here on, a broken local state returns true. If either local file fails the
            // first check or gives zero from the second, a download is requested.
            if (!BookmarkTypeTreeNodeEditor.FreeDatabase(mainFile) || !BookmarkTypeTreeNodeEditor.FreeDatabase(versionFile) || ImageListClientScope.FreeDatabase(ClientQueueTreeNodeEditor.FreeDatabase(mainFile)) == 0 || ImageListClientScope.FreeDatabase(ClientQueueTreeNodeEditor.FreeDatabase(versionFile)) == 0)
            {
                AspectLoaderTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(33045));
                return true;
            }
            DateTime creationTime;
            try
            {
                // If the main file's creation time cannot be read, the method asks for a download.
                creationTime = ProtobufOperations.GetCurrentRatingCreationTime(mainFile);
            }
            catch
            {
                AspectLoaderTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(33156));
                return true;
            }
            // A version file whose rating array is null is treated like a missing one.
            if (ProtobufOperations.GetRatingInfo(versionFile).ClientRating is null)
            {
                AspectLoaderTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(33271));
                return true;
            }
            // The timestamp comparison decides the result only when both local files passed every
            // check above.
            return PcitureCollectionClientScope.FreeDatabase(content, creationTime);
        }
    }
}
