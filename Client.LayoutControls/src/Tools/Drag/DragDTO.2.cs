/*
 * Serializable drag-and-drop payload that names the dragged item by id and type, with optional
 * string parameters and an optional data object.
 */
using System;

namespace GarsaVik.Client.LayoutControls.Tools.Drag
{
    [Serializable]
    public class DragDTO
    {
        public readonly string[] Parametrs;
        public readonly Guid Id;
        public readonly Type Type;
        public readonly object Data;

        /// <summary>
        /// Leaves Data null.
        /// </summary>
        public DragDTO(Guid id, Type type, params string[] parametrs)
        {
            Parametrs = parametrs;
            Id = id;
            Type = type;
        }

        public DragDTO(Guid id, Type type, object data, params string[] parametrs)
            : this(id, type, parametrs)
        {
            Data = data;
        }
    }
}
