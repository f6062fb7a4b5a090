namespace Client.DataLayer
{
    using System.Collections.Generic;
    using GarsaVik.Model.Client.DataAccess;

    internal sealed class FileSiteTreeNodeEditor
    {
        internal static List<IndicatorState> FreeDatabase()
        {
            return new List<IndicatorState>();
        }
    }
}
