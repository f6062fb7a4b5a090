/*
 * Reads rating data from protobuf files with protobuf-net. GetRatingInfo loads a rating list from
 * a per-user application data folder and falls back to an empty object when the file is missing or
 * unreadable. The other two methods read the InfoRac creation time. The static fields keep the
 * last result and are shared by every caller.
 */
using System;
using System.IO;
using NLog;
using ProtoBuf;

namespace GarsaVik.Client.Infrastructure.Protobuf
{
    public class ProtobufOperations
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private static ClientTopRatingInfoDTO ratingInfo;
        private static InfoRac ratingCreationInfo;

        public static ClientTopRatingInfoDTO GetRatingInfo(string filename)
        {
            // The middle folder is the value stored in NLog's global diagnostics context under a
            // key.
            var ratingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                GlobalDiagnosticsContext.Get(global::Client.Infrastructure.ContextLoaderTreeNodeEditor.FreeDatabase(4593)),
                filename);

            if (File.Exists(ratingPath))
                try
                {
                    using (var stream = File.OpenRead(ratingPath))
                    {
                        ratingInfo = Serializer.Deserialize<ClientTopRatingInfoDTO>(stream);
                    }

                    return ratingInfo;
                }
                catch
                {
                    Log.Error(global::Client.Infrastructure.ContextLoaderTreeNodeEditor.FreeDatabase(4634));
                }
            else
            {
                Log.Error(global::Client.Infrastructure.ContextLoaderTreeNodeEditor.FreeDatabase(4727));
            }

            // The empty fallback leaves ClientRating null.
            return new ClientTopRatingInfoDTO();
        }

        /// <summary>
        /// The stream is read but not closed; the caller keeps ownership of it.
        /// </summary>
        public static DateTime DeserializeStream(Stream st)
        {
            var info = Serializer.Deserialize<InfoRac>(st);
            return info.CreationDate;
        }

        public static DateTime GetCurrentRatingCreationTime(string path)
        {
            // Unlike GetRatingInfo, a missing or malformed file throws here instead of being
            // logged.
            using (var stream = File.OpenRead(path))
            {
                ratingCreationInfo = Serializer.Deserialize<InfoRac>(stream);
            }
            return ratingCreationInfo.CreationDate;
        }
    }
}
