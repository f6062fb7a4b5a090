/*
 * Turns a server rating message into a sorted list of display items for a trader top list.
 * IsRatingValid checks that the ClientRating array exists and that every entry has Avatar,
 * Currency, InstrumentName and NickName. GetGroupTopList depends on this, because it reads
 * ClientRating.Length and every entry without null checks. GetGroupTopList builds one
 * TopRatingItem per entry, decodes the avatar bytes through GetLogoFromBinary, and returns the
 * items ordered by trade rank.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarsaVik.Client.Infrastructure.Protobuf;
using NLog;

namespace Client.UIX
{
    /// <summary>
    /// Формирование списка рейтинга трейдеров
    /// </summary>
    internal sealed class TopRatingReader
    {
        public TopRatingReader() { }
        private static readonly Logger Logger = BookmarkSiteTreeNodeEditor.FreeDatabase();

        /// <summary>
        /// Конвертация двоичного представления логотипа
        /// </summary>
        /// <param name="logo">Двоичное представление логотипа</param>
        /// <returns>Логотип</returns>
        public static System.Windows.Media.Imaging.BitmapImage GetLogoFromBinary(byte[] logo)
        {
            // With BitmapCacheOption.OnLoad, WPF reads the whole image when loading completes, so
            // the returned image does not need the stream that this using block disposes.
            using (MemoryStream logoStream = ImageFactoryTreeNodeEditor.FreeDatabase(logo))
            {
                System.Windows.Media.Imaging.BitmapImage logoImage = PageProviderTreeNodeEditor.FreeDatabase();
                PartitionEventArgsTreeNodeEditor.FreeDatabase(logoImage);
                ViewStreamTreeNodeEditor.FreeDatabase(logoImage, System.Windows.Media.Imaging.BitmapCacheOption.OnLoad);
                DirectoryOptionsTreeNodeEditor.FreeDatabase(logoImage, logoStream);
                DeviceSettingsTreeNodeEditor.FreeDatabase(logoImage);
                return logoImage;
            }
        }

        /// <summary>
        /// Получить список членов группы
        /// </summary>
        /// <returns>Список членов группы</returns>
        public static List<TopRatingItem> GetGroupTopList(ClientTopRatingInfoDTO ratingInfo)
        {
            List<TopRatingItem> ratingList = DockingPaneHelperTreeNodeEditor.FreeDatabase();

            // Each pass hands one new item to ratingList and then reads element i back to fill it
            // in. This relies on the list growing by exactly one item per pass, so that element i
            // is the item just added.
            for (int i = 0; i < ratingInfo.ClientRating.Length; i++)
            {
                GroupSettingsTreeNodeEditor.FreeDatabase(ratingList, new TopRatingItem());
                TextFileDesignerTreeNodeEditor.FreeDatabase(ratingList, i).Image = GetLogoFromBinary(ratingInfo.ClientRating[i].Avatar);
                TextFileDesignerTreeNodeEditor.FreeDatabase(ratingList, i).Amount = BookmarkProviderTreeNodeEditor.FreeDatabase(ratingInfo.ClientRating[i].Reward);
                TextFileDesignerTreeNodeEditor.FreeDatabase(ratingList, i).Currency = ratingInfo.ClientRating[i].Currency;
                TextFileDesignerTreeNodeEditor.FreeDatabase(ratingList, i).InstrumentName = ratingInfo.ClientRating[i].InstrumentName;
                TextFileDesignerTreeNodeEditor.FreeDatabase(ratingList, i).Name = ratingInfo.ClientRating[i].NickName;
                decimal rank = ServerQueueTreeNodeEditor.FreeDatabase(ratingInfo.ClientRating[i].Traderank);
                TextFileDesignerTreeNodeEditor.FreeDatabase(ratingList, i).TradeRank = AssemblyDesignerTreeNodeEditor.FreeDatabase(ref rank, MemoryTreeTreeNodeEditor.FreeDatabase(1277));
            }
            // OrderByDescending is stable, so equal ranks keep the server's order. Ranks 2.5, 7, 7
            // come out as the first 7, then the second 7, then 2.5.
            return ratingList.OrderByDescending(GetTradeRank).ToList();
        }

        /// <summary>
        /// An empty ClientRating array passes because the loop never runs, and it gives an empty
        /// list from GetGroupTopList. A null ratingInfo throws on its first property access.
        /// </summary>
        public static bool IsRatingValid(ClientTopRatingInfoDTO ratingInfo)
        {
            if (ratingInfo.ClientRating is null)
            {
                return false;
            }
            foreach (ClientRatingDTO rating in ratingInfo.ClientRating)
            {
                if (rating is not null)
                {
                    if (!(rating.Avatar is not null && rating.Currency is not null && rating.InstrumentName is not null && rating.NickName is not null))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sort key for GetGroupTopList: converts the stored TradeRank back to a decimal.
        /// </summary>
        private static decimal GetTradeRank(TopRatingItem item)
        {
            return AspectSerializerTreeNodeEditor.FreeDatabase(item.TradeRank);
        }
    }
}
