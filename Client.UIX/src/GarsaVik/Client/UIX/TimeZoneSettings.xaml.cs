/*
 * A WPF dialog that, once loaded, fills a combo box with every time zone the system reports, then
 * closes through its OK or Cancel button; the chosen item stays in that combo box for the caller
 * to read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.UIX
{
    /// <summary>
    /// 时区设置
    /// </summary>
    internal sealed partial class TimeZoneSettings : Window
    {

        /// <summary>
        /// 构造函数
        /// </summary>
        public TimeZoneSettings()
        {
            InitializeComponent();
        }

        #region private members

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // The combo box holds the TimeZoneInfo objects themselves, in the order the system
            // returns them, so a selection gives back the zone object and not just its display
            // text.
            ReadOnlyCollection<TimeZoneInfo> systemTimeZones = TimeZoneInfo.GetSystemTimeZones();
            using (IEnumerator<TimeZoneInfo> enumerator = systemTimeZones.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TimeZoneInfo current = enumerator.Current;
                    this.comboBoxTimeZone.Items.Add(current);
                }
            }
        }

        private void OnButtonOkClick(object sender, RoutedEventArgs e)
        {
            // OK keeps the chosen zone and closes with a true result, so ShowDialog's caller can
            // tell it from Cancel.
            base.DialogResult = true;
            base.Close();
        }

        private void OnButtonCancelClick(object sender, RoutedEventArgs e)
        {
            // DialogResult is left unset here, so ShowDialog returns false when the dialog is
            // closed this way.
            base.Close();
        }

        #endregion
    }
}
