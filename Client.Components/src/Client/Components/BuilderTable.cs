/*
 * Holds four numeric values (ModifiableLevel, Profit, Pips, Balance), an enabled flag for each,
 * and labels for two of them, all as dependency properties on a DependencyObject. Each one is
 * declared once as a static field built by NetworkTable.FreeDatabase. Every wrapper below reads
 * through DialogDesigner.FreeDatabase and writes through EditorLayout.FreeDatabase, passing that
 * field as the key. No value lives in an ordinary field, so a wrapper only reads back what it
 * wrote when both of its accessors name the same static field.
 */
using System.Windows;

namespace Client.Components
{
	/// <summary>
	/// Sealed, and the empty public constructor does no setup, so the property set below is the
	/// whole surface of this type.
	/// </summary>
	internal sealed class BuilderTable : DependencyObject
	{
		// Fields
		public static readonly DependencyProperty ModifiableLevelProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20446), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DomainEditor.FreeComponent()), ImageContext.FreeDatabase(0.0));
		/// <summary>
		/// Every registration here has the same shape. The first argument is a number passed to
		/// AssistantManager.FreeDatabase. The second depends on the value kind: BookmarkFactory for
		/// double, DomainInfo for bool, SymbolService for string. The third is DomainEditor in
		/// every one. The fourth matches the kind: 0.0, true or StoreHelper.versionList. A new
		/// property should keep this pairing, because its getter casts to the kind those arguments
		/// name.
		/// </summary>
		public static readonly DependencyProperty ProfitProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20477), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DomainEditor.FreeComponent()), ImageContext.FreeDatabase(0.0));
		public static readonly DependencyProperty PipsProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20490), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DomainEditor.FreeComponent()), ImageContext.FreeDatabase(0.0));
		public static readonly DependencyProperty BalanceProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20499), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DomainEditor.FreeComponent()), ImageContext.FreeDatabase(0.0));
		/// <summary>
		/// The bool flags pair by name with the four numeric properties and take true as their
		/// fourth argument, where the numbers take 0.0.
		/// </summary>
		public static readonly DependencyProperty ModifiableLevelEnabledProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20514), BookmarkSet.FreeDatabase(DomainInfo.FreeComponent()), BookmarkSet.FreeDatabase(DomainEditor.FreeComponent()), ImageContext.FreeDatabase(true));
		public static readonly DependencyProperty ProfitEnabledProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20559), BookmarkSet.FreeDatabase(DomainInfo.FreeComponent()), BookmarkSet.FreeDatabase(DomainEditor.FreeComponent()), ImageContext.FreeDatabase(true));
		public static readonly DependencyProperty PipsEnabledProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20586), BookmarkSet.FreeDatabase(DomainInfo.FreeComponent()), BookmarkSet.FreeDatabase(DomainEditor.FreeComponent()), ImageContext.FreeDatabase(true));
		public static readonly DependencyProperty BalanceEnabledProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20609), BookmarkSet.FreeDatabase(DomainInfo.FreeComponent()), BookmarkSet.FreeDatabase(DomainEditor.FreeComponent()), ImageContext.FreeDatabase(true));
		/// <summary>
		/// Only ModifiableLevel and Profit get a label property; Pips and Balance have none.
		/// </summary>
		public static readonly DependencyProperty ModifiableLevelLabelProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20638), BookmarkSet.FreeDatabase(SymbolService.FreeComponent()), BookmarkSet.FreeDatabase(DomainEditor.FreeComponent()), ImageContext.FreeDatabase(StoreHelper.versionList));
		public static readonly DependencyProperty ProfitLabelProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20679), BookmarkSet.FreeDatabase(SymbolService.FreeComponent()), BookmarkSet.FreeDatabase(DomainEditor.FreeComponent()), ImageContext.FreeDatabase(StoreHelper.versionList));

		// Constructors
		public BuilderTable()
		{
		}

		// Properties
		public double ModifiableLevel
		{
			get
			{
				// This cast is an unboxing, so it succeeds only when the stored object is a boxed
				// double. A boxed int 5 would throw InvalidCastException instead of yielding 5.0.
				return (double)DialogDesigner.FreeDatabase(this, ModifiableLevelProperty);
			}
			set
			{
				// The value is boxed and passed along with this and the property key. There is no
				// range check, so negative values or NaN go straight through.
				EditorLayout.FreeDatabase(this, ModifiableLevelProperty, value);
			}
		}

		public double Profit
		{
			get
			{
				return (double)DialogDesigner.FreeDatabase(this, ProfitProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, ProfitProperty, value);
			}
		}

		public double Pips
		{
			get
			{
				return (double)DialogDesigner.FreeDatabase(this, PipsProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, PipsProperty, value);
			}
		}

		public double Balance
		{
			get
			{
				return (double)DialogDesigner.FreeDatabase(this, BalanceProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, BalanceProperty, value);
			}
		}

		public bool ModifiableLevelEnabled
		{
			get
			{
				// The same unboxing rule applies to bool: only a boxed bool reads back, and a null
				// stored value would throw NullReferenceException on the unbox.
				return (bool)DialogDesigner.FreeDatabase(this, ModifiableLevelEnabledProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, ModifiableLevelEnabledProperty, value);
			}
		}

		public bool ProfitEnabled
		{
			get
			{
				return (bool)DialogDesigner.FreeDatabase(this, ProfitEnabledProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, ProfitEnabledProperty, value);
			}
		}

		public bool PipsEnabled
		{
			get
			{
				return (bool)DialogDesigner.FreeDatabase(this, PipsEnabledProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, PipsEnabledProperty, value);
			}
		}

		public bool BalanceEnabled
		{
			get
			{
				return (bool)DialogDesigner.FreeDatabase(this, BalanceEnabledProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, BalanceEnabledProperty, value);
			}
		}

		public string ModifiableLevelLabel
		{
			get
			{
				// String properties skip the cast and hand the raw stored object to
				// StreamProvider.FreeComponent, so a non-string value reaches that call instead of
				// failing here.
				return StreamProvider.FreeComponent(DialogDesigner.FreeDatabase(this, ModifiableLevelLabelProperty));
			}
			set
			{
				// The string is passed as given, including null; it is neither trimmed nor checked
				// first.
				EditorLayout.FreeDatabase(this, ModifiableLevelLabelProperty, value);
			}
		}

		public string ProfitLabel
		{
			get
			{
				return StreamProvider.FreeComponent(DialogDesigner.FreeDatabase(this, ProfitLabelProperty));
			}
			set
			{
				EditorLayout.FreeDatabase(this, ProfitLabelProperty, value);
			}
		}
	}
}
