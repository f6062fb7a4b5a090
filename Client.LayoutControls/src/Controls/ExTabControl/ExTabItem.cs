using System;
using System.Collections;
using System.Diagnostics;
using System.Windows;
using System.Windows.Markup;

namespace GarsaVik.Client.LayoutControls.Controls.ExTabControl
{
    /// <summary>
    /// Lets XAML put a page's child element straight into Content without a property element.
    /// </summary>
    [ContentProperty("Content")]
    [DebuggerDisplay("{Header}")]
    public class ExTabItem : FrameworkElement, IDisposable
    {
        #region Поля

        private ExTabControl _control;
        private ExTabItemHeader _visualHeader;
        private FrameworkElement _visualContent;

        #endregion

        #region Зависимые свойства

        /// <summary>
        /// Takes the old content out of the logical tree and adds the new one, so the tree matches
        /// LogicalChildren.
        /// </summary>
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content",
            typeof(UIElement),
            typeof(ExTabItem),
            new PropertyMetadata(delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
                                     {
                                         ((ExTabItem)o).AddLogicalChildren(e.OldValue, e.NewValue);
                                     }));

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header",
            typeof(object),
            typeof(ExTabItem),
            new PropertyMetadata());

        /// <summary>
        /// Pages start visible. Each change reapplies header and content visibility and may move
        /// the strip's selection.
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
            "IsVisible",
            typeof(bool),
            typeof(ExTabItem),
            new PropertyMetadata(true, OnVisibilityChanged));
        
        /// <summary>
        /// Стиль, применяемый к заголовку данной вкладки <see cref="VisualHeader"/>.
        /// </summary>
        public static readonly DependencyProperty HeaderStyleProperty = DependencyProperty.Register(
            "HeaderStyle",
            typeof(Style),
            typeof(ExTabItem),
            new PropertyMetadata(delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
                                     {
                                         ((ExTabItem)o).ApplyHeaderStyle();
                                     }));

        #endregion

        #region Привязанные свойства
        
        /// <summary>
        /// Контент данной вкладки.
        /// </summary>
        public UIElement Content
        {
            get { return (UIElement)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// Заголовок данной вкладки.
        /// </summary>
        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// This member hides the inherited UIElement.IsVisible. Code that reaches the page as a
        /// UIElement reads the inherited value instead.
        /// </summary>
        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }
        
        /// <summary>
        /// Стиль, применяемый к заголовку данной вкладки <see cref="VisualHeader"/>.
        /// </summary>
        public Style HeaderStyle
        {
            get { return (Style)GetValue(HeaderStyleProperty); }
            set { SetValue(HeaderStyleProperty, value); }
        }
        #endregion

        /// <summary>
        /// Родительский элемент управления <see cref="ExTabControl"/>
        /// </summary>
        public ExTabControl Control
        {
            get { return _control; }
        }

        /// <summary>
        /// Видимый заголовок вкладки.
        /// </summary>
        public ExTabItemHeader VisualHeader
        {
            get { return _visualHeader; }
            set
            {
                _visualHeader = value;
                // The header takes IsProgrammingTab only when it is assigned, so later changes to
                // the flag do not reach it. The value must not be null.
                _visualHeader.IsProgrammingTab = IsProgrammingTab;
                VisualHeader_OnChanged();
            }
        }

        /// <summary>
        /// Видимый контент вкладки.
        /// </summary>
        internal FrameworkElement VisualContent
        {
            get { return _visualContent; }
            set
            {
                _visualContent = value;
                // Setting content also reapplies HeaderStyle to the current header.
                ApplyVisualHeaderStyle();
                VisualContent_OnChanged();
            }
        }

        private bool _isProgrammingTab;
        /// <summary>
        /// Является ли вкладка системной?
        /// </summary>
        public bool IsProgrammingTab
        {
            get { return _isProgrammingTab; }
            set { _isProgrammingTab = value; }
        }

        /// <summary>
        /// Must be called before IsVisible changes or VisualContent is set. Those paths read the
        /// strip without a null check.
        /// </summary>
        internal void SetControl(ExTabControl value)
        {
            _control = value;
        }

        protected override IEnumerator LogicalChildren
        {
            get
            {
                // Only the content is a logical child. The visual header never is.
                if (Content != null)
                {                    
                    yield return Content;                    
                }
                yield break;
            }
        }

        /// <summary>
        /// Обработчик события изменения свойства <see cref="HeaderStyleProperty"/>.
        /// </summary>
        private void ApplyHeaderStyle()
        {
            ApplyVisualHeaderStyle();
        }

        /// <summary>
        /// Обработчик события изменения <see cref="VisualContent"/>.
        /// </summary>
        private void VisualContent_OnChanged()
        {
            ApplyVisualContentVisibility();
        }

        /// <summary>
        /// Обработчик события изменения заголовка.
        /// </summary>
        private void VisualHeader_OnChanged()
        {
             ApplyVisualHeaderVisibility();
        }

        /// <summary>
        /// Обработчик события изменения доступности вкладки. Делает видимыми <see cref="VisualHeader"/>
        /// и <see cref="VisualContent"/> в зависимости от доступности одного из них.
        /// </summary>
        private static void OnVisibilityChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            ((ExTabItem)o).Update_IsVisible();
        }

        /// <summary>
        /// Обновляет доступность тэба и его компонентов.
        /// </summary>
        private void Update_IsVisible()
        {
            ApplyVisualContentVisibility();
            ApplyVisualHeaderVisibility();
            // Visibility is applied first. Only a page that is both hidden and selected asks the
            // strip to switch away from it.
            if (!IsVisible)
            {
                if (_control.SelectedTabItem == this)
                {
                    _control.FindAndSetNearTab(this);
                }
            }
        }

        /// <summary>
        /// Обновляет доступность контена.
        /// </summary>
        private void ApplyVisualContentVisibility()
        {
            if (VisualContent == null) return;
            // Only the selected page's content is shown or collapsed here. Content of other pages
            // keeps its current Visibility.
            if (Control.SelectedTabItem == this)
            {
                VisualContent.Visibility = IsVisible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Обновляет доступность заголовка.
        /// </summary>
        private void ApplyVisualHeaderVisibility()
        {
            if (VisualHeader == null) return;
            VisualHeader.Visibility = IsVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Добавляет указанный объект в логическое дерево.
        /// </summary>
        /// <param name="oldContent">Старый объект.</param>
        /// <param name="newContent">Новый объект.</param>
        private void AddLogicalChildren(object oldContent, object newContent)
        {
            RemoveLogicalChild(oldContent);
            AddLogicalChild(newContent);
        }
        public void Dispose() 
        {
           // Only drops the strip reference. After this, hiding a selected page, or changing
           // visibility while content is set, would dereference null.
           _control = null;
        }

        /// <summary>
        /// Применяет стиль к заголовку вкладки <see cref="VisualHeader"/>.
        /// </summary>
        private void ApplyVisualHeaderStyle()
        {
            if (_visualHeader != null)
            {
                // A null HeaderStyle leaves the header's current style as it is. Clearing the
                // property does not reset the header.
                if (HeaderStyle != null)
                {
                    _visualHeader.Style = HeaderStyle;
                }
            }
        }

    }
}
