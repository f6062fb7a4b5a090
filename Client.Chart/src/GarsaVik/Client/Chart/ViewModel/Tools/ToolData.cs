/*
 * Serializable snapshot of a drawing tool that keeps its type name, points and properties as data
 * members. The constructor fills it from a live tool. ConnectBookmark reads a snapshot back from
 * an ActivityStream's Data, and SplitAddin uses that snapshot to build a new tool from the type
 * name, passing the points, the properties and the stream. A failed read is logged and yields
 * null, and SplitAddin then returns null as well.
 */
namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows;
    using System.Windows.Media.TextFormatting;

    [DataContract]
    sealed class ToolData
    {
        /// <summary>
        /// Properties is typed object, so its concrete property classes are listed here and handed
        /// to the serializer together with ToolData's own type.
        /// </summary>
        private static readonly Type[] KnownTypes = new Type[]
        {   typeof(TrendLineProperties),
            typeof(ExtLineProperties),
            typeof(FiboProperties),
            typeof(ShareProperties),
            typeof(TextProperties),
            typeof(SymbolProperties) };

        protected static NLog.Logger Log = global::Client.Chart.NetworkSet.FreeDatabase();

        public ToolData(global::Client.Contracts.IDrawingTool tool)
        {
            // The type name is stored as a string so that SplitAddin can resolve it again.
            this.ToolTypeName = global::Client.Chart.ViewProvider.FreeDatabase(global::Client.Chart.ProcessEditor.FreeDatabase(tool));
            this.Points = tool.Points;
            this.Properties = tool.Properties;
        }
        [DataMember]
        public string ToolTypeName { get; set; }
        [DataMember]
        public Point[] Points { get; set; }
        [DataMember]
        public object Properties { get; set; }

        public static global::Client.Contracts.IDrawingTool SplitAddin(global::Client.Contracts.ActivityStream data)
        {
            ToolData obj = ConnectBookmark(data);
            if (obj != null)
            {
                // The as cast turns a created object that is not an IDrawingTool into null.
                var tool = global::Client.Chart.PaneDictionary.FreeDatabase(global::Client.Chart.MenuToken.FreeDatabase(obj.ToolTypeName), new object[] { obj.Points, obj.Properties, data }) as global::Client.Contracts.IDrawingTool;
                return tool;
            }
            return null;
        }

        public static ToolData ConnectBookmark(global::Client.Contracts.ActivityStream data)
        {
            ToolData obj = null;
            try
            {
                using (var ms = global::Client.Chart.NodeList.FreeDatabase(global::Client.Chart.PaneEventArgs.FreeDatabase(global::Client.Chart.DialogTree.FreeDatabase(), data.Data)))
                {
                    var serializer = global::Client.Chart.PageSet.FreeDatabase(global::Client.Chart.StoreOptions.FreeDatabase(typeof(ToolData).TypeHandle), KnownTypes);
                    obj = global::Client.Chart.AspectSettings.FreeDatabase(serializer, ms) as ToolData;
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while reading is logged along with the exception, and obj
                // stays null.
                global::Client.Chart.IconStack.FreeDatabase(ToolData.Log, global::Client.Chart.OutlineService.FreeDatabase(3642), ex);
            }
            return obj;
        }
    }
}
