namespace Client.DataLayer
{
    using System;
    using System.Collections.Generic;
    using GarsaVik.Client.DataLayer.DTO;

    internal sealed class DockingPaneConverterTreeNodeEditor
    {
        internal static bool FreeDatabase(Dictionary<Guid, PositionDTO> versionList, Guid previousOutput, ref PositionDTO logDisposed)
        {
            return versionList.TryGetValue(previousOutput, out logDisposed);
        }
    }
}
