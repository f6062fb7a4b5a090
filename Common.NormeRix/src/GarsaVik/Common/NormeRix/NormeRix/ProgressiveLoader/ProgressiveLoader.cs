/*
 * An items control that advances through its items one step per call to FreeDatabase. Each step
 * marks the previous item Loaded and the current one Loading, and copies the current item's Title
 * and FillColor into CurrentItemTitle and CurrentItemFill. SelectedIndex, the count of items
 * already started, is the only state carried between calls, and it only increases. Every item
 * reached must be a ProgressiveLoaderItem, because each step casts the items it touches.
 */
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;
using Common.NormeRix;

namespace GarsaVik.Common.NormeRix.NormeRix.ProgressiveLoader
{
    [TemplatePart(Name = "PART_Content", Type = typeof(StackPanel))]
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ProgressiveLoaderItem))]
    public class ProgressiveLoader : ItemsControl
    {
        #region Fields

        /// <summary>
        /// The getter casts this value to string and the setter is private, so only FreeDatabase
        /// changes it from this class.
        /// </summary>
        private static readonly DependencyProperty CurrentItemTitleProperty = ReferenceSerializerClientScope.FreeDatabase(BitmapOptionsClientScope.FreeDatabase(150), DirectoryCollectionClientScope.FreeDatabase(BookmarkLayoutClientScope.FreeComponent()),
                                                                                                                     DirectoryCollectionClientScope.FreeDatabase(SelectionEditorClientScope.FreeComponent()), ContextEventArgsClientScope.FreeDatabase(BitmapOptionsClientScope.FreeDatabase(183)));

        /// <summary>
        /// The getter casts this value to Brush; it mirrors the FillColor of the item most recently
        /// started.
        /// </summary>
        private static readonly DependencyProperty CurrentItemFillProperty = ReferenceSerializerClientScope.FreeDatabase(BitmapOptionsClientScope.FreeDatabase(204), DirectoryCollectionClientScope.FreeDatabase(AssistantDesignerClientScope.FreeComponent()),
                                                                                                                    DirectoryCollectionClientScope.FreeDatabase(SelectionEditorClientScope.FreeComponent()), MemoryInvokerClientScope.FreeDatabase(LineFactoryClientScope.versionList));
        /// <summary>
        /// Index of the next item to mark Loading. It starts at 0 and nothing here resets it.
        /// </summary>
        private int selectedIndex;
        #endregion Fields

        #region Constructors

        static ProgressiveLoader()
        {
            ContextTableClientScope.FreeDatabase(DefaultStyleKeyProperty, DirectoryCollectionClientScope.FreeDatabase(SelectionEditorClientScope.FreeComponent()),
                                 ProcessOptionsClientScope.FreeDatabase(DirectoryCollectionClientScope.FreeDatabase(SelectionEditorClientScope.FreeComponent())));
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Public read with a private write, so FreeDatabase is the only code that moves it.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            private set
            {
                selectedIndex = value;
            }
        }

        public string CurrentItemTitle
        {
            get
            {
                return (string)PluginTableClientScope.FreeDatabase(this, CurrentItemTitleProperty);
            }
            private set
            {
                EditorOptionsClientScope.FreeDatabase(this, CurrentItemTitleProperty, value);
            }
        }

        public Brush CurrentItemFill
        {
            get
            {
                return (Brush)PluginTableClientScope.FreeDatabase(this, CurrentItemFillProperty);
            }
            private set
            {
                EditorOptionsClientScope.FreeDatabase(this, CurrentItemFillProperty, value);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Mark next existing item as loading
        /// </summary>
        public void FreeDatabase()
        {
            // Nothing happens on an empty collection or once every item has been started. For
            // example, with 3 items the fourth call returns here, leaving item 2 in the Loading
            // state.
            if (DiskCollectionClientScope.FreeDatabase(StreamTypeClientScope.FreeDatabase(this)) == 0 || SelectedIndex >= DiskCollectionClientScope.FreeDatabase(StreamTypeClientScope.FreeDatabase(this)))
            {
                return;
            }

            // Title and fill are copied before any state change, so bindings reflect the item that
            // is about to start.
            CurrentItemTitle = ((ProgressiveLoaderItem)ViewInfoClientScope.FreeDatabase(StreamTypeClientScope.FreeDatabase(this), SelectedIndex)).Title;
            CurrentItemFill = ((ProgressiveLoaderItem)ViewInfoClientScope.FreeDatabase(StreamTypeClientScope.FreeDatabase(this), SelectedIndex)).FillColor;

            // The first item has no predecessor to mark Loaded, so it only gets Loading.
            if (SelectedIndex == 0)
            {
                ((ProgressiveLoaderItem)ViewInfoClientScope.FreeDatabase(StreamTypeClientScope.FreeDatabase(this), SelectedIndex)).SetLoadingState(ProgressiveLoaderItem.State.Loading, true);
                SelectedIndex = SelectedIndex + 1;
                return;
            }

            ((ProgressiveLoaderItem)ViewInfoClientScope.FreeDatabase(StreamTypeClientScope.FreeDatabase(this), SelectedIndex - 1)).SetLoadingState(ProgressiveLoaderItem.State.Loaded, true);
            ((ProgressiveLoaderItem)ViewInfoClientScope.FreeDatabase(StreamTypeClientScope.FreeDatabase(this), SelectedIndex)).SetLoadingState(ProgressiveLoaderItem.State.Loading, true);
            // Example: at index 2, item 1 becomes Loaded, item 2 becomes Loading, and the index
            // moves to 3.
            SelectedIndex = SelectedIndex + 1;
        }

        #endregion Methods
    }
}
