/*
 * Provides an attached IsPreviewEnabled flag for ComboBox. Turning it on subscribes to mouse
 * capture events. When capture is gained, the current selection is stored. When capture is lost,
 * the combo box selects the item under the releasing element, or restores the stored item if there
 * is none.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class ComboBoxHelper
    {
        #region Fields

        /// <summary>
        /// Defaults to false. The callback runs only when the value actually changes, so setting
        /// true twice does not subscribe twice.
        /// </summary>
        public static readonly DependencyProperty IsPreviewEnabledProperty =
            DependencyProperty.RegisterAttached("IsPreviewEnabled", typeof(bool), typeof(ComboBoxHelper),
                                                new PropertyMetadata(false, IsPreviewEnabledChanged));

        /// <summary>
        /// One static slot shared by every ComboBox that uses this helper, so the most recent
        /// capture overwrites the value for all of them.
        /// </summary>
        private static object _oldLineStyleItem;

        #endregion

        #region Methods

        public static void SetIsPreviewEnabled(UIElement element, bool value)
        {
            element.SetValue(IsPreviewEnabledProperty, value);
        }

        public static bool GetIsPreviewEnabled(UIElement element)
        {
            return (bool)element.GetValue(IsPreviewEnabledProperty);
        }

        private static void IsPreviewEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The flag does nothing on elements that are not a ComboBox.
            ComboBox comboBox = d as ComboBox;
            if (comboBox == null)
            {
                return;
            }
            bool isPreview = (bool)e.NewValue;
            if (isPreview)
            {
                comboBox.GotMouseCapture += OnComboBoxOpened;
                comboBox.LostMouseCapture += OnComboBoxClosed;
            }
            else
            {
                comboBox.GotMouseCapture -= OnComboBoxOpened;
                comboBox.LostMouseCapture -= OnComboBoxClosed;
            }
        }

        private static void OnComboBoxOpened(object sender, MouseEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            _oldLineStyleItem = comboBox.SelectedItem;
        }

        private static void OnComboBoxClosed(object sender, MouseEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            // Yields the item container that encloses the event's original source, or null when
            // the mouse was released outside any item.
            DependencyObject itemContainer = comboBox.ContainerFromElement((DependencyObject)e.OriginalSource);
            comboBox.SelectedItem = itemContainer != null
                                        ? comboBox.ItemContainerGenerator.ItemFromContainer(itemContainer)
                                        : _oldLineStyleItem;
        }

        #endregion
    }
}
