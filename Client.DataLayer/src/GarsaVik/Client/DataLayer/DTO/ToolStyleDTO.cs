/*
 * Serializable style entry made of three strings: a type name, a property type name and data.
 */
using System;

namespace GarsaVik.Client.DataLayer.DTO
{
    [Serializable]
    internal sealed class ToolStyleDTO
    {
        public String TypeName { get; set; }
        public String TypeNameProp { get; set; }
        public String Data { get; set; }
    }
}
