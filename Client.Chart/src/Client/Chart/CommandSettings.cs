using System;
using System.Windows;
using Client.Contracts;
using GarsaVik.Client.Chart.View;

namespace Client.Chart
{
	/// <summary>
	/// Описывает контекст отрисовки подписи
	/// </summary>
	public sealed class CommandSettings: ContextMenuItemViewModel
	{
		/// <summary>
		/// Holds the kind of label this context draws; the default is the enum's zero value.
		/// </summary>
		private SymbolType symbolType;

		/// <summary>
		/// Тип подписи
		/// </summary>
		public SymbolType Type
		{
			get { return symbolType; }
			set { symbolType = value; }
		}
	}
}
