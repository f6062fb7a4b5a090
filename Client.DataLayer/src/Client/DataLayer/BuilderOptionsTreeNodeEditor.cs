namespace Client.DataLayer
{
    using System;
    using System.Collections.Generic;
    using GarsaVik.Client.DataLayer.DTO;

    internal sealed class BuilderOptionsTreeNodeEditor
    {
        internal static void FreeDatabase(Dictionary<Guid, PositionDTO> versionList)
        {
            versionList.Clear();
        }
    }
}
