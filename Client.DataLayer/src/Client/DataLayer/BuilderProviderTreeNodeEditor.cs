namespace Client.DataLayer
{
    using System;
    using System.Collections.Generic;
    using GarsaVik.Client.DataLayer.DTO;

    internal sealed class BuilderProviderTreeNodeEditor
    {
        internal static void FreeDatabase(Dictionary<Guid, PositionDTO> versionList, Guid previousOutput, PositionDTO logDisposed)
        {
            versionList.Add(previousOutput, logDisposed);
        }
    }
}
