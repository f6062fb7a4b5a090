/*
 * Serializable drag-and-drop payload holding an id, a type, optional data and string parameters,
 * all fixed at construction; the shorter constructor leaves Data null.
 */
namespace GarsaVik.Client.LayoutControls.Tools.Drag
{
	using System;
	
	[Serializable]
	public      class DragDTO
	{
		public readonly string[] Parametrs;
		public readonly Guid Id;
		public readonly Type Type;
		public readonly object Data;

		public DragDTO(Guid id, Type type, params string[] parametrs)
		{
			this.Parametrs = parametrs;
			this.Id = id;
			this.Type = type;
		}

		public DragDTO(Guid id, Type type, object data, params string[] parametrs) : this(id, type, parametrs)
		{
			this.Data = data;
		}
	}
}
