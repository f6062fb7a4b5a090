/*
 * A headered content control whose template must supply a close button and a help button. When the
 * template is applied, it finds both parts and wires the close button to a handler that acts on a
 * window obtained from this control. It also shows or collapses the help button according to
 * IsHelpIconVisible and attaches an F1 key handler to that window. The close and F1 handlers live
 * on a nested TemplateScope object, which holds the window and help button captured during that
 * application. A help click takes an id from a DependencyObject found from this control and passes
 * it to HelpResolver.OpenHelpFor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Tools;
using Common.NormeRix;

namespace GarsaVik.Common.NormeRix.NormeRix
{
    /// <summary>
    /// OnApplyTemplate requires both buttons and throws TemplatePartException when the template
    /// lacks either one.
    /// </summary>
    [TemplatePart(Name = TemplatePartCloseBtnName, Type = typeof (Button))]
    public class BaseWindowWrapper : HeaderedContentControl
    {
        #region Fields

        private const string TemplatePartCloseBtnName = "PART_CloseBtn";
        private const string TemplatePartHelpBtnName = "PART_HelpBtn";

        private static readonly DependencyProperty IsHelpIconVisibleProperty = ReferenceSerializerClientScope.FreeDatabase(BitmapOptionsClientScope.FreeDatabase(115), DirectoryCollectionClientScope.FreeDatabase(TreeNodeTokenClientScope.FreeComponent()),
                                                                                                                           DirectoryCollectionClientScope.FreeDatabase(DeploymentListClientScope.FreeComponent()), ContextEventArgsClientScope.FreeDatabase((object)false));

        #endregion Fields

        #region Constructors

        static BaseWindowWrapper()
        {
            ContextTableClientScope.FreeDatabase(DefaultStyleKeyProperty, DirectoryCollectionClientScope.FreeDatabase(DeploymentListClientScope.FreeComponent()),
                                 ProcessOptionsClientScope.FreeDatabase(DirectoryCollectionClientScope.FreeDatabase(DeploymentListClientScope.FreeComponent())));
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// OnApplyTemplate reads this value once to set the help button's visibility; the getter
        /// unboxes the stored value, so it must be a bool.
        /// </summary>
        public bool IsHelpIconVisible
        {
            get
            {
                return (bool)PluginTableClientScope.FreeDatabase(this, IsHelpIconVisibleProperty);
            }
            set
            {
                EditorOptionsClientScope.FreeDatabase(this, IsHelpIconVisibleProperty, value);
            }
        }

        /// <summary>
        /// The names callers use for Header and Content.
        /// </summary>
        public string Title
        {
            // Returns null whenever Header holds something other than a string, even if Header is
            // set.
            get { return Header as string; }
            set { Header = value; }
        }

        public object UserControl
        {
            get { return Content; }
            set { Content = value; }
        }

        #endregion Properties

        #region Methods

        public override void OnApplyTemplate()
        {
            // Starts from a stored handler; a new handler bound to this template's scope is
            // created only when that stored one is null.
            KeyEventHandler previewKeyDown = ActionStackClientScope.versionList;

            // A fresh scope is created on each template application, so the handlers see the
            // window and help button found during this pass.
            var scope = new TemplateScope();
            scope.owner = this;
            OptionsAttributeClientScope.FreeDatabase(this);
            scope.window = PaneScopeClientScope.FreeDatabase(this);

            Button closeButton = EditorResolverClientScope.FreeDatabase(this, BitmapOptionsClientScope.FreeDatabase(63)) as Button;

            // A template without this part fails here, before any handler is attached.
            if (closeButton == null)
            {
                throw new TemplatePartException(BitmapOptionsClientScope.FreeDatabase(63), this);
            }
            StoreFactoryClientScope.FreeDatabase(closeButton, new RoutedEventHandler(scope.OnCloseButtonClick));

            var helpButton = EditorResolverClientScope.FreeDatabase(this, BitmapOptionsClientScope.FreeDatabase(90)) as Button;
            // Stored before the null check because the F1 handler reads it from the scope later.
            scope.helpBtn = helpButton;

            if (helpButton == null)
            {
                throw new TemplatePartException(BitmapOptionsClientScope.FreeDatabase(90), this);
            }
            // Visible when IsHelpIconVisible is true, otherwise Collapsed, which is the state the
            // F1 handler tests.
            SelectionClientScope.FreeDatabase(helpButton, IsHelpIconVisible ? Visibility.Visible : Visibility.Collapsed);

            // Without a window, no F1 handler is attached, and the close handler does nothing
            // because it checks the same field.
            if (scope.window != null)
            {
                Window ownerWindow = scope.window;
                if (previewKeyDown == null)
                {
                    previewKeyDown = new KeyEventHandler(scope.OnWindowPreviewKeyDown);
                }
                SelectionLoaderClientScope.FreeDatabase(ownerWindow, previewKeyDown);
            }

            // The help click handler is attached only after both parts are found and the key
            // handler is set up.
            StoreFactoryClientScope.FreeDatabase(helpButton, new RoutedEventHandler(OnHelpButtonClick));
        }

        private void OnHelpButtonClick(object sender, RoutedEventArgs args)
        {
            // Guid.Empty is what OpenHelpFor receives when no parent object is found.
            var helpId = Guid.Empty;

            DependencyObject logicalParent = ConnectionTypeClientScope.FreeDatabase(this);

            if (logicalParent != null)
            {
                helpId = ToolboxSettingsClientScope.FreeDatabase(PartitionSerializerClientScope.FreeDatabase(logicalParent));
            }

            HelpResolver.OpenHelpFor(helpId);
        }

        #endregion Methods

        /// <summary>
        /// Per-template state shared by the close and F1 handlers; owner is set but neither handler
        /// reads it.
        /// </summary>
        private sealed class TemplateScope
        {
            public Window window;
            public Button helpBtn;
            public BaseWindowWrapper owner;

            /// <summary>
            /// Does nothing when no window was found while the template was applied.
            /// </summary>
            public void OnCloseButtonClick(object sender, RoutedEventArgs e)
            {
                if (window != null)
                {
                    PageSiteClientScope.FreeDatabase(window);
                }
            }

            #region KeyDown handler

            public void OnWindowPreviewKeyDown(object sender, KeyEventArgs e)
            {
                // Only F1 is handled, and other keys are left alone. When the help button is
                // visible, it is passed to a helper with a routed event built from
                // ButtonBase.ClickEvent.
                if (StoreCollectionClientScope.FreeDatabase(e) == Key.F1)
                {
                    if (PageContextClientScope.FreeDatabase(helpBtn) == Visibility.Visible)
                    {
                        ActivityAttributeClientScope.FreeDatabase(helpBtn, NetworkFactoryClientScope.FreeDatabase(ButtonBase.ClickEvent));
                    }
                    else if (ImageDesignerClientScope.FreeDatabase(PartitionClientScope.FreeDatabase()) != null)
                    {
                        var hwndSrc = DomainSerializerClientScope.FreeDatabase(StoreResolverClientScope.FreeDatabase());
                        // A new F1 key event is built, given Keyboard.KeyDownEvent, and then
                        // passed on together with the value obtained just above.
                        var args = DeploymentCollectionClientScope.FreeDatabase(PartitionClientScope.FreeDatabase(), ImageDesignerClientScope.FreeDatabase(PartitionClientScope.FreeDatabase()), 0, Key.F1);
                        QueueTreeClientScope.FreeDatabase(args, Keyboard.KeyDownEvent);
                        ActivityAttributeClientScope.FreeDatabase(hwndSrc, args);
                    }
                }
            }

            #endregion
        }
    }
}
