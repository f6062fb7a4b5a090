/*
 * Base WPF window that sets its text rendering, font, size, brush, a fixed single-border frame,
 * its chrome and an owner-centred start in the constructor, then keeps its size within the working
 * area of the screen it is on. Escape and ForceClose share one close call. Closing records Result,
 * processes a collection, can be refused through IsCloseDisabled and then acts on the owner value.
 * The two handlers attached in the constructor are removed in Dispose, which OnClosed calls and
 * the isDisposed flag limits to one run.
 */
namespace GarsaVik.Common.UI.Windows
{
    using Client.LayoutControls.Common;
    using Client.LayoutControls.Theme;
    using Client.LayoutControls.Tools.Theme;
    using global::Common.UI;
    using System.Windows.Shell;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Implements base window in the system.
    /// </summary>
    public class BaseWindow :
        Window,
        IDisposable,
        IResultable
    {
        /// <summary>
        /// Set on the first Dispose call, so any later call, such as the one from OnClosed after an
        /// explicit Dispose, returns at once.
        /// </summary>
        private bool isDisposed;
        private bool isCloseDisabled;
        private bool result;
        public BaseWindow()
            : base()
        {
            // Appearance and frame settings come first, SetWindowChrome then assigns the custom
            // chrome, and only after that are the mouse and size handlers attached.
            BookmarkConverterClientScope.FreeDatabase(this, false);
            ClientFactoryClientScope.FreeDatabase(this, true);
            ActivatorHelperClientScope.FreeDatabase(this, true);
            ServerSerializerClientScope.FreeDatabase(this, TextRenderingMode.ClearType);
            TreeNodeScopeClientScope.FreeDatabase(this, TextHintingMode.Fixed);
            ContextEditorClientScope.FreeDatabase(this, TextFormattingMode.Display);
            CommandLoaderClientScope.FreeDatabase(this, new System.Windows.Media.FontFamily(ControlOptionsClientScope.FreeDatabase(19960)));
            PartitionStackClientScope.FreeDatabase(this, 11);
            PartitionEditorClientScope.FreeDatabase(this, new SolidColorBrush(MenuItemSetClientScope.FreeDatabase(0, 255, 255, 255)));
            IconClientScope.FreeDatabase(WindowScopeClientScope.FreeDatabase(this));
            OptionsTreeClientScope.FreeDatabase(this, WindowStyle.SingleBorderWindow);
            FileTreeClientScope.FreeDatabase(this, ResizeMode.NoResize);
            SetWindowChrome();

            // Both handlers are removed in Dispose with new delegates over the same methods, which
            // delegate equality matches, so no references need to be stored.
            BuilderScopeClientScope.FreeDatabase(this, new MouseButtonEventHandler(OnMouseLeftButtonDown));
            FormLayoutClientScope.FreeDatabase(this, new SizeChangedEventHandler(BaseWindowSizeChanged));
            WindowDictionaryClientScope.FreeDatabase(this, WindowStartupLocation.CenterOwner);
        }
        /// <summary>
        /// Gets or sets  boolean flag that true if window closing is disabled.
        /// </summary>
        public bool IsCloseDisabled
        {
            get { return isCloseDisabled; }
            set { isCloseDisabled = value; }
        }

        /// <summary>
        /// Gets or sets Boolean value that indicates whether the window was closed by the OK button.
        /// The value is false if the window is closed by Cancel button or by X system button.
        /// </summary>
        public bool Result
        {
            get { return result; }
            set { result = value; }
        }
        /// <summary>
        /// Closes the window while closing is temporarily allowed.
        /// </summary>
        public void ForceClose()
        {
            // Closing is allowed only for the one call below. Afterwards the flag is set to true
            // whatever its earlier value was, so a window that was closable becomes locked after
            // ForceClose.
            IsCloseDisabled = false;
            ReferenceResolverClientScope.ClearSymbol(this);
            IsCloseDisabled = true;
        }

        /// <summary>
        /// Tests the size of window and update its position.
        /// </summary>
        public void FitToContent()
        {
            // The root element is measured against the window's current two dimensions, then two
            // values are read back from it. The first is written through the same setter
            // SetDesiredWidth uses, and the second through another setter.
            FrameworkElement rootElement = (FrameworkElement)ConnectionSetClientScope.ClearSymbol(this);
            SolutionDictionaryClientScope.FreeDatabase(rootElement, new System.Windows.Size(GroupCollectionClientScope.FreeDatabase(this), ProjectContextClientScope.FreeDatabase(this)));
            System.Windows.Size widthSize = DiskStackClientScope.FreeDatabase(rootElement);
            WindowSerializerClientScope.ClearSymbol(this, ReferenceFactoryClientScope.FreeDatabase(ref widthSize));
            System.Windows.Size heightSize = DiskStackClientScope.FreeDatabase(rootElement);
            StreamQueueClientScope.FreeDatabase(this, DatabaseInvokerClientScope.FreeDatabase(ref heightSize));

            this.FitToWorkingArea();
        }
        /// <summary>
        /// Tests the window bounds and updates its Left, Top, Width, Height properties.
        /// </summary>
        private void FitToWorkingArea()
        {
            // The screen is chosen from the window's four position and size values, each truncated
            // to int by the casts.
            System.Windows.Forms.Screen screen = BuilderEventArgsClientScope.FreeDatabase(new Rectangle((int)DatabaseTreeClientScope.FreeDatabase(this), (int)ActivatorTokenClientScope.FreeDatabase(this), (int)BookmarkDesignerClientScope.FreeDatabase(this), (int)MethodLayoutClientScope.FreeDatabase(this)));

            Rectangle workingArea = AspectOptionsClientScope.FreeDatabase(screen);

            // Each working-area dimension is compared with the matching window value and can only
            // lower it. For example, 1040 against 1100 sets 1040, while 1100 against 1040 changes
            // nothing.
            if (ServerListClientScope.FreeDatabase(ref workingArea) < BookmarkDesignerClientScope.FreeDatabase(this))
            {
                WindowSerializerClientScope.ClearSymbol(this, ServerListClientScope.FreeDatabase(ref workingArea));
            }

            if (DeploymentServiceClientScope.FreeDatabase(ref workingArea) < MethodLayoutClientScope.FreeDatabase(this))
            {
                StreamQueueClientScope.FreeDatabase(this, DeploymentServiceClientScope.FreeDatabase(ref workingArea));
            }
        }
        /// <summary>
        /// Sets window chrome.
        /// </summary>
        private void SetWindowChrome()
        {
            // The chrome is given a zero Thickness, a zero number, a zero CornerRadius, a
            // Thickness with only a bottom value of 1 and a false flag, all before it is assigned
            // to the window.
            WindowChrome client = ServerCollectionClientScope.FreeDatabase();
            ConditionServiceClientScope.FreeDatabase(client, new Thickness(0));
            ActivatorLoaderClientScope.FreeDatabase(client, 0);
            PaneSettingsClientScope.FreeDatabase(client, new CornerRadius(0));
            XmlFileClientScope.FreeDatabase(client, new Thickness(0, 0, 0, 1.0));
            ResourceTypeClientScope.FreeDatabase(client, false);
            WindowChrome chrome;
            chrome = client;
            IconClientScope.FreeDatabase(chrome);
            DialogTableClientScope.FreeDatabase(this, chrome);
        }

        /// <summary>
        /// Handles MouseLeftButtonDown event to enable move function when LeftMouseButton is pressed.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DirectorySettingsClientScope.FreeDatabase(e) == MouseButtonState.Pressed)
            {
                ImageManagerClientScope.FreeDatabase(this);
            }
        }

        /// <summary>
        /// Handles window parameters when window is sized.
        /// </summary>
        private void BaseWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A clamp in FitToWorkingArea can change the size and raise this event again, but the
            // second pass finds nothing larger than the working area and makes no further change.
            FitToWorkingArea();
        }

        /// <summary>
        /// Provides Esc key flow.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape makes the same call as ForceClose but leaves IsCloseDisabled alone, so while
            // closing is disabled the refusal in OnClosing still applies. The key event is then
            // marked handled.
            if (TreeNodeTableClientScope.FreeDatabase(e) == Key.Escape)
            {
                ReferenceResolverClientScope.ClearSymbol(this);
                DiskOptionsClientScope.FreeDatabase(e, true);
            }
        }

        /// <summary>
        /// Provides closing event.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The count is read again on each loop pass, and null entries are skipped before the
            // helper is called on each item.
            if (DialogEventArgsClientScope.FreeDatabase(FunctionDesignerClientScope.ClearSymbol(this)) > 0)
            {
                for (int i = 0; i < DialogEventArgsClientScope.FreeDatabase(FunctionDesignerClientScope.ClearSymbol(this)); i++)
                {
                    if (ResourceInfoClientScope.FreeDatabase(FunctionDesignerClientScope.ClearSymbol(this), i) != null)
                    {
                        ReferenceResolverClientScope.SortProcess(ResourceInfoClientScope.FreeDatabase(FunctionDesignerClientScope.ClearSymbol(this), i));
                    }
                }
            }

            // Result is written only when the first check on the dialog result passes. It then
            // gets the AND of two checks on a fresh read, and otherwise keeps its earlier value.
            bool? dialogResult = OutlineConverterClientScope.FreeDatabase(this);
            if (TemplateDictionaryClientScope.FreeDatabase(ref dialogResult))
            {
                bool? closedResult = OutlineConverterClientScope.FreeDatabase(this);
                Result = FileContextClientScope.FreeDatabase(ref closedResult) && TemplateDictionaryClientScope.FreeDatabase(ref closedResult);
            }

            // The closing arguments are marked here to refuse the close. The collection loop above
            // and the owner step below still run on every attempt, whether it is refused or not.
            if (IsCloseDisabled)
            {
                QueueSerializerClientScope.FreeDatabase(e, true);
            }

            if (BookmarkHelperClientScope.FreeDatabase(this) != null)
            {
                AssistantStreamClientScope.FreeDatabase(BookmarkHelperClientScope.FreeDatabase(this));
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            // Dispose runs after the helper call. Since OnClosed follows every completed close,
            // each closed window is disposed.
            SymbolTypeClientScope.FreeDatabase(this, e);
            this.Dispose();
        }
        /// <summary>
        /// Disposes the window resources.
        /// </summary>
        public void Dispose()
        {
            if (isDisposed)
                return;
            isDisposed = true;

            StreamContextClientScope.FreeDatabase(this, new MouseButtonEventHandler(OnMouseLeftButtonDown));
            SelectionDictionaryClientScope.FreeDatabase(this, new SizeChangedEventHandler(BaseWindowSizeChanged));

            // Inner content of a ContentControl is cleaned before the window's own content, and
            // the final call passes null only after both cleanups have read what they need.
            ContentControl childElement = ConnectionSetClientScope.ClearSymbol(this) as ContentControl;
            if (childElement != null)
                Client.LayoutControls.Tools.DataHelpers.Cleaner.Dispose(ConnectionSetClientScope.SortProcess(childElement));

            Client.LayoutControls.Tools.DataHelpers.Cleaner.Dispose(ConnectionSetClientScope.ClearSymbol(this));

            XmlFileListClientScope.ClearSymbol(this, null);
        }
    }
}
