/*
 * Adds the bear variant of BaseSymbol, which supplies only its cursor and its geometry. BaseSymbol
 * renders that geometry into its cached bitmap whenever color, width or position change.
 */
using System.Windows.Media;
using Client.Chart;
using Cursor = System.Windows.Forms.Cursor;
using GarsaVik.Client.LayoutControls.Tools;
using static GarsaVik.Client.LayoutControls.Tools.ColorScheme;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Client.Chart;
using MarketAnalysis = GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	/// <summary>
	///     Этот класс формирует внешний вид и свойства символа Медведь
	/// </summary>
	public class BearSymbol : BaseSymbol
	{
		public BearSymbol() :
			base(ToolType.Bear)
		{ }

		/// <summary>
		/// Restores a saved symbol; BaseSymbol copies its properties and section id.
		/// </summary>
		public BearSymbol(IChartTool tool) :
			base(tool)
		{ }

		/// <summary>
		/// Builds the shape from the string resource 11267 and returns it. A new group is created
		/// on each call.
		/// </summary>
		protected override Geometry SearchProject()
		{
		    var group = PartitionDesigner.FreeDatabase();
            PluginStack.FreeDatabase(CommandAttribute.FreeDatabase(group), BuilderTree.FreeDatabase(OutlineService.FreeDatabase(11267)));
            AddinLoader.FreeDatabase(group);

			return group;
		}

		/// <summary>
		///     Инициализация курсора
		/// </summary>
		protected override Cursor JoinCommand()
		{
			// Stores the cursor in Win32Cursor and returns its Cursor.
			Win32Cursor = new Win32Cursor(MarketAnalysis.ToolBar.Symbols.Beer);
			return Win32Cursor.Cursor;
		}
	}
}
