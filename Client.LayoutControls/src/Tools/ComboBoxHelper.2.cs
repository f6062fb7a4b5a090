/*
 * Gives combo boxes a hover preview through the IsPreviewEnabled attached property. While the
 * pointer moves over the items, the item under it becomes the selection; moving off the items
 * restores the selection recorded when the pointer entered. Turning the property on or off
 * attaches or detaches the mouse handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class ComboBoxHelper
    {
        /// <summary>
        /// A single field shared by every combo box with preview on; it holds the selection seen on
        /// the latest MouseEnter of any of them.
        /// </summary>
        private static object _oldLineStyleItem;

        public static readonly DependencyProperty IsPreviewEnabledProperty =
            DependencyProperty.RegisterAttached("IsPreviewEnabled", typeof(bool), typeof(ComboBoxHelper), new PropertyMetadata(false, IsPreviewEnabledPropertyChangedCallback));

        public static void SetIsPreviewEnabled(UIElement element, bool value)
        {
            element.SetValue(IsPreviewEnabledProperty, value);
        }

        public static bool GetIsPreviewEnabled(UIElement element)
        {
            return (bool)element.GetValue(IsPreviewEnabledProperty);
        }

        private static void IsPreviewEnabledPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = obj as ComboBox;
            if (comboBox == null)
                return;

            var value = (bool)e.NewValue;
            // The callback runs only when the value actually changes, so setting true twice does
            // not attach the handlers twice.
            if (value)
            {
                comboBox.MouseEnter += ComboBoxOnMouseEnter;
                comboBox.MouseMove += ComboBoxOnMouseMove;
            }
            else
            {
                comboBox.MouseEnter -= ComboBoxOnMouseEnter;
                comboBox.MouseMove -= ComboBoxOnMouseMove;
            }
        }

        private static void ComboBoxOnMouseEnter(object sender, MouseEventArgs args)
        {
            var comboBox = (ComboBox)sender;
            _oldLineStyleItem = comboBox.SelectedItem;
        }

        private static void ComboBoxOnMouseMove(object sender, MouseEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            var item = comboBox.ContainerFromElement((DependencyObject)e.OriginalSource);
            // The preview really sets SelectedItem, so selection events and bound properties
            // update on each hover, not just on a click.
            comboBox.SelectedItem = item != null
                ? comboBox.ItemContainerGenerator.ItemFromContainer(item)
                : _oldLineStyleItem;
        }
    }
}
