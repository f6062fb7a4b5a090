namespace GarsaVik.Client.LayoutControls.Controls.ToolBar
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;

    /// <summary>
    /// Группа для кнопок на <see cref="Bar"/>
    /// </summary>
    [ContentProperty("ItemsSource")]
    [TemplatePart(Name = PanelName, Type = typeof(Panel))]
    [TemplatePart(Name = PopupPanelName, Type = typeof(Panel))]
    public sealed class ToolBarGroup : BaseToolBarGroup
    {
        /// <summary>
        /// The template must supply these named parts. The toggle is also measured in
        /// MeasureOverride.
        /// </summary>
        private const string PanelName = "PART_Panel";
        private const string PopupPanelName = "PART_PopupPanel";
        private const string ToggleBtnName = "PART_ToggleBtn";

        private Boolean childLog;

        private Panel _panel;

        private Panel _popupPanel;

        private UIElement rootCaption;

        private ObservableCollection<ButtonBase> messageToken;

        public ToolBarGroup()
        {
            // Hidden still keeps the layout space but shows nothing until the template parts are
            // found and filled in OnApplyTemplate.
            SetVisibilityState(Visibility.Hidden);
            // Because ItemsSource is the content property, buttons written as XAML content go into
            // this collection.
            this.ItemsSource = new ObservableCollection<ButtonBase>();
        }

        private void SetVisibilityState(Visibility visibility)
        {
            this.Visibility = visibility;
        }

        /// <summary>
        /// Identifies the <see cref="AllowFullHiding"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowFullHidingProperty =
            DependencyProperty.Register("AllowFullHiding",
                                         typeof(Boolean),
                                         typeof(ToolBarGroup),
                                         new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="SelectedIndex"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex",
                                         typeof(Int32),
                                         typeof(ToolBarGroup),
                                         new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SelectedIndexPropertyChangedCallback));

        /// <summary>
        /// Identifies the <see cref="PopupIsEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PopupIsEnabledProperty =
            DependencyProperty.Register("PopupIsEnabled",
                                         typeof(Boolean),
                                         typeof(ToolBarGroup),
                                         new PropertyMetadata(true));


        /// <summary>
        /// Identifies the Index attached dependency property.
        /// </summary>
        public static readonly DependencyProperty IndexProperty = DependencyProperty.RegisterAttached("Index", typeof(Int32), typeof(ToolBarGroup), new PropertyMetadata(-1));

        /// <summary>
        /// Identifies the LastSelectedIndexIsEnabled attached dependency property.
        /// </summary>
        public static readonly DependencyProperty LastSelectedIndexIsEnabledProperty =
            DependencyProperty.RegisterAttached("LastSelectedIndexIsEnabled", typeof(Boolean), typeof(ToolBarGroup), new PropertyMetadata(false, LastSelectedIndexIsEnabledPropertyChangedCallback));

        /// <summary>
        /// Identifies the LastSelectedIndex attached dependency property.
        /// </summary>
        public static readonly DependencyProperty LastSelectedIndexProperty = DependencyProperty.RegisterAttached("LastSelectedIndex", typeof(Int32), typeof(ToolBarGroup), new PropertyMetadata(0));

        /// <summary>
        /// Получает или задает признак возможности полного скрытия группы
        /// </summary>
        public Boolean AllowFullHiding
        {
            get { return (Boolean)GetValue(AllowFullHidingProperty); }
            set { SetValue(AllowFullHidingProperty, value); }
        }

        /// <summary>
        /// Gets or sets an <see cref="ObservableCollection{ButtonBase}"/> that is used to generate the content of the <see cref="ToolBarGroup"/>.
        /// </summary>
        public ObservableCollection<ButtonBase> ItemsSource
        {
            get { return messageToken; }
            set { messageToken = value; }
        }

        /// <summary>
        /// Получает или задает индекс выбранной панели.
        /// </summary>
        public Int32 SelectedIndex
        {
            get { return (Int32)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Получает или задает признак того, что выпадающая панель доступна.
        /// </summary>
        public Boolean PopupIsEnabled
        {
            get { return (Boolean)GetValue(PopupIsEnabledProperty); }
            set { SetValue(PopupIsEnabledProperty, value); }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Получение панели.
            this._panel = this.GetTemplateChild(PanelName) as Panel;
            this._popupPanel = this.GetTemplateChild(PopupPanelName) as Panel;

            this.rootCaption = this.GetTemplateChild(ToggleBtnName) as UIElement;

            // Both panels are required, and without them the template cannot be applied.
            if (this._panel == null || this._popupPanel == null)
            {
                throw new ArgumentNullException();
            }

            // Each button's Click updates SelectedIndex, which rebuilds the panels while
            // collapsed.
            this.ConnectBookmark();
            this.ShowPane();

            this.SetVisibilityState(Visibility.Visible);
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.UIElement.MouseDown"/> attached event reaches an element in its route that is derived from this class.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Input.MouseButtonEventArgs"/> that contains the event data.</param>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            // Any mouse-down that reaches the group unhandled closes the drop-down.
            this.PopupIsOpen = false;
        }

        private void ConnectBookmark()
        {
            foreach (var button in this.ItemsSource)
            {
                button.Click += this.ButtonBaseOnClick;
            }
        }

        private void ShowPane()
        {
            if (this.childLog || this._panel == null)
            {
                return;
            }

            // Set while the panels are rebuilt, so a nested call made during the rebuild returns
            // at once instead of clearing half-filled panels.
            this.childLog = true;
            // A WPF element can have only one parent, so both panels are emptied before any button
            // is re-added to either of them.
            this._panel.Children.Clear();
            this._popupPanel.Children.Clear();

            if (this.ItemsSource.Count == 0)
            {
                this.childLog = false;
                return;
            }

            if (!this.IsCollapsed)
            {
                foreach (var button in this.ItemsSource)
                {
                    this._panel.Children.Add(button);
                }
            }
            else
            {
                var indexSelect = this.SelectedIndex;
                // An index out of range falls back to the first button, so a stale SelectedIndex
                // still leaves one button visible.
                if (indexSelect < 0 || indexSelect >= this.ItemsSource.Count)
                {
                    indexSelect = 0;
                }

                this._panel.Children.Add(this.ItemsSource[indexSelect]);
                // With a single button the drop-down stays empty.
                if (this.ItemsSource.Count > 1)
                {
                    for (var index = 0; index < this.ItemsSource.Count; index++)
                    {
                        if (indexSelect != index)
                        {
                            this._popupPanel.Children.Add(this.ItemsSource[index]);
                        }
                    }
                }
            }

            // Only with AllowFullHiding does the group's own visibility follow IsCollapsed.
            // Otherwise it stays as OnApplyTemplate set it.
            if (this.AllowFullHiding)
            {
                this.SetVisibilityState(this.IsCollapsed ? Visibility.Collapsed : Visibility.Visible);
            }

            this.childLog = false;
        }

        private void ButtonBaseOnClick(object sender, RoutedEventArgs e)
        {
            // The drop-down is closed first, then the clicked button becomes the one left in the
            // main panel.
            this.PopupIsOpen = false;
            // The position in ItemsSource is the same index space that SelectedIndex and ShowPane
            // use.
            var indexOf = this.ItemsSource.IndexOf((ButtonBase)sender);
            this.SelectedIndex = indexOf;
        }

        /// <summary>
        /// Методы уведомления, переопределяется для обработки смены значения IsCollapsed.
        /// </summary>
        protected override void OnIsCollapsedChanged()
        {
            base.OnIsCollapsedChanged();
            // Switching between the collapsed and expanded layouts moves the buttons between the
            // two panels.
            this.ShowPane();
        }

        private void ResolveAddin()
        {
            // Only the collapsed layout depends on SelectedIndex. The expanded layout shows every
            // button in order, so it needs no rebuild.
            if (IsCollapsed)
            {
                this.ShowPane();
            }
        }

        private static void SelectedIndexPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var d = (ToolBarGroup)obj;
            d.ResolveAddin();
        }

        /// <summary>
        /// Sets a value of attached <see cref="ToolBarGroup.IndexProperty"/> dependency property.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetIndex(UIElement element, Int32 value)
        {
            element.SetValue(IndexProperty, value);
        }

        /// <summary>
        /// Gets a value of attached <see cref="ToolBarGroup.IndexProperty"/> dependency property.
        /// </summary>
        /// <param name="element">The element.</param>
        public static Int32 GetIndex(UIElement element)
        {
            return (Int32)element.GetValue(IndexProperty);
        }

        /// <summary>
        /// Sets a value of attached <see cref="ToolBarGroup.LastSelectedIndexIsEnabledProperty"/> dependency property.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetLastSelectedIndexIsEnabled(Panel element, Boolean value)
        {
            element.SetValue(LastSelectedIndexIsEnabledProperty, value);
        }

        /// <summary>
        /// Gets a value of attached <see cref="ToolBarGroup.LastSelectedIndexIsEnabledProperty"/> dependency property.
        /// </summary>
        /// <param name="element">The element.</param>
        public static Boolean GetLastSelectedIndexIsEnabled(Panel element)
        {
            return (Boolean)element.GetValue(LastSelectedIndexIsEnabledProperty);
        }

        private static void LastSelectedIndexIsEnabledPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var panel = (Panel)obj;
            // On mouse-up the handler walks from the clicked element up the visual tree. The first
            // element with Index set becomes LastSelectedIndex. If none is found, the value is
            // left unchanged.
            panel.MouseUp += (sender, args) =>
            {
                var hit = args.OriginalSource as UIElement;
                while (hit != null)
                {
                    var index = GetIndex(hit);
                    // -1 is the registered default and means Index was never set on this element.
                    if (index != -1)
                    {
                        SetLastSelectedIndex(panel, index);
                        break;
                    }

                    hit = VisualTreeHelper.GetParent(hit) as UIElement;
                }
            };
        }

        /// <summary>
        /// Sets a value of attached <see cref="ToolBarGroup.LastSelectedIndexProperty"/> dependency property.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetLastSelectedIndex(Panel element, Int32 value)
        {
            element.SetValue(LastSelectedIndexProperty, value);
        }

        /// <summary>
        /// Gets a value of attached <see cref="ToolBarGroup.LastSelectedIndexProperty"/> dependency property.
        /// </summary>
        /// <param name="element">The element.</param>
        public static Int32 GetLastSelectedIndex(Panel element)
        {
            return (Int32)element.GetValue(LastSelectedIndexProperty);
        }

        /// <summary>
        /// Provides the behavior for the Measure pass of WPF layout.
        /// </summary>
        /// <param name="constraint">The available size that was given by the layout system.</param>
        protected override Size MeasureOverride(Size constraint)
        {
            // Each child is measured with unbounded space so DesiredSize gives its natural width
            // whatever constraint the group received.
            var availableSize = new Size(Double.PositiveInfinity, Double.PositiveInfinity);
            var widthPopup = 0.0;
            var width = 0.0;

            for (var i = 0; i < this.ItemsSource.Count; i++)
            {
                var button = this.ItemsSource[i];
                button.Measure(availableSize);
                width += button.DesiredSize.Width;
                // If SelectedIndex matches no button, widthPopup stays 0 and the saving includes
                // every button.
                if (i == this.SelectedIndex)
                {
                    widthPopup = button.DesiredSize.Width;
                }
            }

            this.rootCaption.Measure(availableSize);

            // Difference is the width that collapsing saves. For example, buttons 30, 40 and 50
            // wide with SelectedIndex 1 and a toggle 20 wide give 120 - (40 + 20) = 60. With
            // AllowFullHiding the whole group disappears, so the full 120 counts as saved.
            this.Difference = this.AllowFullHiding ? width : width - (widthPopup + this.rootCaption.DesiredSize.Width);
            if (this.Difference == 36)
            {
                base.MeasureOverride(constraint);
            }

            return base.MeasureOverride(constraint);
        }
    }
}
