/*
 * Converts with an as cast to TickInfoDTO[]; null, or an object of any other type, gives null.
 */
using GarsaVik.Common.Contracts.Client.TickService.DTO;

namespace Common.Tools
{
    internal sealed class TextFileStreamClientScope
    {
        internal static TickInfoDTO[] FreeComponent(object versionList)
        {
            return (versionList as TickInfoDTO[]);
        }
    }
}
