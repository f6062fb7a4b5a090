/*
 * Holds two copies of the four numeric values BuilderTable has, a New set and an Old set. It also
 * has enabled flags for the New set only, one label, a SetButtonEnabled flag, and Symbol and
 * Summary strings, all as dependency properties. Each static field uses the same four-argument
 * NetworkTable.FreeDatabase shape as BuilderTable, except that DirectoryAttribute is the third
 * argument. Accessors read through DialogDesigner.FreeDatabase and write through
 * EditorLayout.FreeDatabase, keyed by the field. The class never copies New values into Old or
 * compares the two sets.
 */
using System.Windows;

namespace Client.Components
{
	/// <summary>
	/// Sealed, with an empty constructor, so instances start with no setup beyond the static
	/// registrations.
	/// </summary>
	internal sealed class ImageStack : DependencyObject
	{
		// Fields
		public static readonly DependencyProperty NewModifiableLevelProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20702), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(0.0));
		/// <summary>
		/// Each double property, New or Old, pairs BookmarkFactory as the second argument with 0.0
		/// as the fourth. Keep that pairing when adding one, since the getters unbox to double.
		/// </summary>
		public static readonly DependencyProperty NewProfitProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20739), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(0.0));
		public static readonly DependencyProperty NewPipsProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20758), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(0.0));
		public static readonly DependencyProperty NewBalanceProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20773), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(0.0));
		/// <summary>
		/// Enabled flags exist only for the New values; they use DomainInfo with true, the same
		/// bool pattern as in BuilderTable.
		/// </summary>
		public static readonly DependencyProperty NewModifiableLevelEnabledProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20794), BookmarkSet.FreeDatabase(DomainInfo.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(true));
		public static readonly DependencyProperty NewProfitEnabledProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20845), BookmarkSet.FreeDatabase(DomainInfo.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(true));
		public static readonly DependencyProperty NewPipsEnabledProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20878), BookmarkSet.FreeDatabase(DomainInfo.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(true));
		public static readonly DependencyProperty NewBalanceEnabledProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20907), BookmarkSet.FreeDatabase(DomainInfo.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(true));
		/// <summary>
		/// The Old values repeat the New double registrations but have no enabled flags or label of
		/// their own.
		/// </summary>
		public static readonly DependencyProperty OldModifiableLevelProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20942), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(0.0));
		public static readonly DependencyProperty OldProfitProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20979), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(0.0));
		public static readonly DependencyProperty OldPipsProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(20998), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(0.0));
		public static readonly DependencyProperty OldBalanceProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(21013), BookmarkSet.FreeDatabase(BookmarkFactory.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(0.0));
		/// <summary>
		/// NewModifiableLevel is the only value with a label here; unlike BuilderTable, there is no
		/// profit label.
		/// </summary>
		public static readonly DependencyProperty NewModifiableLevelLabelProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(21034), BookmarkSet.FreeDatabase(SymbolService.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(StoreHelper.versionList));
		/// <summary>
		/// SetButtonEnabled is a standalone bool that no numeric property matches by name. It takes
		/// true as its fourth argument, like the other flags.
		/// </summary>
		public static readonly DependencyProperty SetButtonEnabledProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(21081), BookmarkSet.FreeDatabase(DomainInfo.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(true));
		/// <summary>
		/// Symbol and Summary use the SymbolService and StoreHelper.versionList pairing, like the
		/// label, so they read back through the same untyped string path.
		/// </summary>
		public static readonly DependencyProperty SymbolProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(21114), BookmarkSet.FreeDatabase(SymbolService.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(StoreHelper.versionList));
		public static readonly DependencyProperty SummaryProperty = NetworkTable.FreeDatabase(AssistantManager.FreeDatabase(21127), BookmarkSet.FreeDatabase(SymbolService.FreeComponent()), BookmarkSet.FreeDatabase(DirectoryAttribute.FreeComponent()), ImageContext.FreeDatabase(StoreHelper.versionList));

		// Constructors
		public ImageStack()
		{
		}

		// Properties
		public double NewModifiableLevel
		{
			get
			{
				// Unboxing cast: only a boxed double reads back. A boxed int such as 3 throws
				// InvalidCastException rather than becoming 3.0.
				return (double)DialogDesigner.FreeDatabase(this, NewModifiableLevelProperty);
			}
			set
			{
				// No validation or rounding is done, so any double, including NaN or infinity, is
				// stored as passed.
				EditorLayout.FreeDatabase(this, NewModifiableLevelProperty, value);
			}
		}

		public double NewProfit
		{
			get
			{
				return (double)DialogDesigner.FreeDatabase(this, NewProfitProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, NewProfitProperty, value);
			}
		}

		public double NewPips
		{
			get
			{
				return (double)DialogDesigner.FreeDatabase(this, NewPipsProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, NewPipsProperty, value);
			}
		}

		public double NewBalance
		{
			get
			{
				return (double)DialogDesigner.FreeDatabase(this, NewBalanceProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, NewBalanceProperty, value);
			}
		}

		public bool NewModifiableLevelEnabled
		{
			get
			{
				// The flag reads back only as a boxed bool; a null stored value throws
				// NullReferenceException at this unbox.
				return (bool)DialogDesigner.FreeDatabase(this, NewModifiableLevelEnabledProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, NewModifiableLevelEnabledProperty, value);
			}
		}

		public bool NewProfitEnabled
		{
			get
			{
				return (bool)DialogDesigner.FreeDatabase(this, NewProfitEnabledProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, NewProfitEnabledProperty, value);
			}
		}

		public bool NewPipsEnabled
		{
			get
			{
				return (bool)DialogDesigner.FreeDatabase(this, NewPipsEnabledProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, NewPipsEnabledProperty, value);
			}
		}

		public bool NewBalanceEnabled
		{
			get
			{
				return (bool)DialogDesigner.FreeDatabase(this, NewBalanceEnabledProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, NewBalanceEnabledProperty, value);
			}
		}

		public double OldModifiableLevel
		{
			get
			{
				// Old values are read through their own keys, so they hold whatever was last set
				// into them. Setting a New value leaves them untouched.
				return (double)DialogDesigner.FreeDatabase(this, OldModifiableLevelProperty);
			}
			set
			{
				// Writing OldModifiableLevel does not change NewModifiableLevel or any flag; each
				// property is updated independently.
				EditorLayout.FreeDatabase(this, OldModifiableLevelProperty, value);
			}
		}

		public double OldProfit
		{
			get
			{
				return (double)DialogDesigner.FreeDatabase(this, OldProfitProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, OldProfitProperty, value);
			}
		}

		public double OldPips
		{
			get
			{
				return (double)DialogDesigner.FreeDatabase(this, OldPipsProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, OldPipsProperty, value);
			}
		}

		public double OldBalance
		{
			get
			{
				return (double)DialogDesigner.FreeDatabase(this, OldBalanceProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, OldBalanceProperty, value);
			}
		}

		public string NewModifiableLevelLabel
		{
			get
			{
				// No cast here: the stored object goes to StreamProvider.FreeComponent as is, so
				// the string conversion depends on that call.
				return StreamProvider.FreeComponent(DialogDesigner.FreeDatabase(this, NewModifiableLevelLabelProperty));
			}
			set
			{
				EditorLayout.FreeDatabase(this, NewModifiableLevelLabelProperty, value);
			}
		}

		public bool SetButtonEnabled
		{
			get
			{
				// Same bool unboxing rule as the enabled flags.
				return (bool)DialogDesigner.FreeDatabase(this, SetButtonEnabledProperty);
			}
			set
			{
				EditorLayout.FreeDatabase(this, SetButtonEnabledProperty, value);
			}
		}

		public string Symbol
		{
			get
			{
				// Symbol follows the same untyped path as the label, so a non-string stored value
				// is passed on rather than rejected here.
				return StreamProvider.FreeComponent(DialogDesigner.FreeDatabase(this, SymbolProperty));
			}
			set
			{
				EditorLayout.FreeDatabase(this, SymbolProperty, value);
			}
		}

		public string Summary
		{
			get
			{
				return StreamProvider.FreeComponent(DialogDesigner.FreeDatabase(this, SummaryProperty));
			}
			set
			{
				// Null or empty summaries are passed through unchanged; nothing here checks or
				// trims them.
				EditorLayout.FreeDatabase(this, SummaryProperty, value);
			}
		}
	}
}
