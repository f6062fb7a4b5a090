/*
 * Downloads rating files in two chained steps into a folder under ApplicationData. The first
 * Download call deletes both local files, sets IsDownload, and starts fetching one file with
 * OnDownloadCompleted as its completion handler. That handler starts the second step with the
 * address kept in _newVersionPath, then passes the parsed rating to the callback given to the
 * constructor. IsDownload and _newVersionPath are static, so every instance shares them.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using GarsaVik.Client.Infrastructure.Protobuf;
using NLog;

namespace Client.UIX
{
    /// <summary>
    /// Класс для загрузки файлов рейтинга с помощью WebClient
    /// </summary>
    internal sealed class VersionChecker
    {
        public const string FileVersion = "TOP.rac";
        private readonly Action<ClientTopRatingInfoDTO> _onDownloaded;
        /// <summary>
        /// Set on every Download call and read by OnDownloadCompleted. Because it is static, the
        /// second step uses whichever address any instance passed most recently.
        /// </summary>
        private static string _newVersionPath;

        public VersionChecker(Action<ClientTopRatingInfoDTO> onDownloaded)
        {
            _onDownloaded = onDownloaded;
        }

        public static bool IsDownload = false;

        private static readonly Logger Logger = BookmarkSiteTreeNodeEditor.FreeDatabase();

        /// <summary>
        /// Удаление файла
        /// </summary>
        private static void DeleteFile(string path)
        {
            if (BookmarkTypeTreeNodeEditor.FreeDatabase(path))
            {
                // Resetting the attributes to Normal clears flags such as ReadOnly before the
                // removal call.
                PcitureSiteTreeNodeEditor.FreeDatabase(ClientQueueTreeNodeEditor.FreeDatabase(path), FileAttributes.Normal);

                ReferenceFactoryTreeNodeEditor.FreeDatabase(path);
            }
        }

        /// <summary>
        /// Асинхронная загрузка файлов рейтинга с сервера
        /// </summary>
        /// <param name="path">Адрес, по которому находятся файлы</param>
        /// <param name="isFirstStep">Признак: первый этап загрузки - true; загрузка после завершения первого этапа - false </param>
        public void Download(string path, bool isFirstStep = true)
        {
            string downloadPath = ViewEditorTreeNodeEditor.FreeDatabase(GroupAttributeTreeNodeEditor.FreeDatabase(Environment.SpecialFolder.ApplicationData), StreamAttributeTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(1040)));
            string downloadFile = ConditionSettingsTreeNodeEditor.FreeDatabase(downloadPath, Path.DirectorySeparatorChar, MemoryTreeTreeNodeEditor.FreeDatabase(1081));
            string asyncFile = ConditionSettingsTreeNodeEditor.FreeDatabase(downloadPath, Path.DirectorySeparatorChar, MemoryTreeTreeNodeEditor.FreeDatabase(1098));

            // Предварительная обработка
            _newVersionPath = path;
            // The first step fetches into asyncFile, and the second step fetches into
            // downloadFile. Both files are deleted up front, so no file from an earlier run sits
            // beside the new pair.
            if (isFirstStep)
            {
                path = AssistantTableTreeNodeEditor.FreeDatabase(path, MemoryTreeTreeNodeEditor.FreeDatabase(1098));
                downloadPath = asyncFile;
                IsDownload = true;
                DeleteFile(asyncFile);
                DeleteFile(downloadFile);
            }
            else
            {
                path = AssistantTableTreeNodeEditor.FreeDatabase(path, MemoryTreeTreeNodeEditor.FreeDatabase(1081));
                downloadPath = downloadFile;
            }

            using (WebClient client = MenuTreeNodeEditor.FreeDatabase())
            {
                try
                {
                    ViewInvokerTreeNodeEditor.FreeDatabase(client, WindowProviderTreeNodeEditor.FreeDatabase(path), downloadPath, downloadPath);

                    // Only the first step gets a completion handler, so nothing here runs when the
                    // second step finishes.
                    if (isFirstStep)
                    {
                        LineStreamTreeNodeEditor.FreeDatabase(client, new AsyncCompletedEventHandler(OnDownloadCompleted));
                    }
                }
                catch (Exception exception)
                {
                    // On failure the flag is cleared, so IsDownload does not stay true.
                    AspectLoaderTreeNodeEditor.FreeDatabase(Logger, MethodTreeTreeNodeEditor.FreeDatabase(MemoryTreeTreeNodeEditor.FreeDatabase(1113), exception));
                    IsDownload = false;
                }
            }
        }

        /// <summary>
        /// Clears IsDownload, then starts step two. _onDownloaded is called right after step two
        /// starts, not after it finishes. The rating it receives is read through the same file name
        /// that the first step downloaded into.
        /// </summary>
        private void OnDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            TemplateTokenTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(1208));
            IsDownload = false;
            Download(_newVersionPath, false);
            StreamTokenTreeNodeEditor.FreeDatabase(_onDownloaded, ProtobufOperations.GetRatingInfo(MemoryTreeTreeNodeEditor.FreeDatabase(1098)));
        }
    }
}
