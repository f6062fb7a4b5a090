namespace Client.DataLayer
{
    using System;
    using System.Collections.Generic;
    using GarsaVik.Client.DataLayer.DTO;

    internal sealed class ConfigConverterTreeNodeEditor
    {
        internal static int FreeDatabase(Dictionary<Guid, PositionDTO> versionList)
        {
            return versionList.Count;
        }
    }
}
