/*
 * Builds the report view with a theme and a data context that is also kept in _rvm. For HTML
 * output it merges an extra colour resource dictionary.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using GarsaVik.Client.GFX.Charts;

namespace Reports.Views
{
    public sealed partial class HtmlTemplate
    {
        private readonly object _rvm;

        public HtmlTemplate(object dc, bool isHtml)
        {
            ThemeManager.SetThemeName(this, "ProTheme");
            DataContext = dc;
            _rvm = dc;
            InitializeComponent();

            // The merge runs after InitializeComponent has set up the XAML-defined members.
            if (isHtml)
            {
                Rd.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source =
                        new Uri("/Client.LayoutControls;component/Themes/ColorSchemes/Classic/Misc/Reports/HTMLReportColors.xaml",
                            UriKind.Relative)
                });
            }
        }
    }
}
