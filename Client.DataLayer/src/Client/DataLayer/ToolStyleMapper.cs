/*
 * Copies a tool style's TypeName, TypeNameProp and Data unchanged between ToolStyleDTO and
 * ToolStyle in both directions, so the two methods round-trip a style exactly.
 */
using Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client;
using Model.Client;

namespace Client.DataLayer
{
    internal static class ToolStyleMapper
    {
        #region ToolStyle - DTO

        public static ToolStyle FreeComponent(this ToolStyleDTO dto)
        {
            // Data is passed through as it is, with no parsing here.
            return new ToolStyle(dto.TypeName, dto.TypeNameProp, dto.Data);
        }

        public static ToolStyleDTO FreeDatabase(this ToolStyle style)
        {
            var dto = new ToolStyleDTO
            {
                TypeName = style.TypeName,
                TypeNameProp = style.TypeNameProp,
                Data = style.Data
            };
            return dto;
        }

        #endregion
    }
}
