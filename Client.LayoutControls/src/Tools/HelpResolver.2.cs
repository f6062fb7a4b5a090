/*
 * Opens online help pages through the shell. Both entry points build a URL from the help domain, a
 * language folder chosen from the current UI culture, and an optional page path, then pass it to
 * Process.Start. If the shell cannot open the URL, a message box shows it instead.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class HelpResolver
    {
        private const string HelpMainDomain = "https://help.example/";
        private const string RusUrl = "ru/";
        private const string EngUrl = "en/";
        private const string FaqPostfix = "faq/";

        public static void OpenMainComponetHelp(string componentName)
        {
            string sub = "";
            // Unknown component names leave sub empty, so they open the language root page.
            switch (componentName)
            {
                case "None":
                    sub = FaqPostfix + "interfeys-nastroyka";
                    break;
                case "MarketAnalysis":
                    sub = FaqPostfix + "razdel-analiz-rynka";
                    break;
                case "Reports":
                    sub = FaqPostfix + "razdel-otchety-torgovli";
                    break;
                case "Trade":
                    sub = FaqPostfix + "razdel-upravlenie-ats";
                    break;
                case "Programming":
                    sub = FaqPostfix + "razdel-razrabotka-strategiy";
                    break;
                case "Testing":
                    sub = FaqPostfix + "razdel-testirovanie-strategiy";
                    break;
                case "TestingReports":
                    sub = FaqPostfix + "razdel-otchety-testirovaniya";
                    break;
                default:
                    break;
            }

            string url = GetLocalizedHelpUrl() + sub;
            OpenUrl(url);
        }

        public static void OpenHelpFor(Guid componentId)
        {
            string sub = "";

            // Any non-empty id opens the same FAQ page; only Guid.Empty falls back to the language
            // root.
            if (componentId != Guid.Empty)
                sub = FaqPostfix + "okno-novyy-order";

            string url = GetLocalizedHelpUrl() + sub;
            OpenUrl(url);
        }

        private static string GetLocalizedHelpUrl()
        {
            var ci = Thread.CurrentThread.CurrentUICulture;

            // Cultures must match exactly. ru-RU, uk-UA and kk-KZ get the Russian folder, while
            // neutral ru or another region such as ru-BY gets English.
            bool rus = ci.Equals(new CultureInfo("ru-RU")) ||
                       ci.Equals(new CultureInfo("uk-UA")) ||
                       ci.Equals(new CultureInfo("kk-KZ"));

            return HelpMainDomain + (rus ? RusUrl : EngUrl);
        }

        private static void OpenUrl(string url)
        {
            try
            {
                // Shell execution hands the URL to the registered handler; a failure there raises
                // Win32Exception, and no other exception type is caught.
                Process.Start(url);
            }
            catch (Win32Exception)
            {
                MessageBox.Show("Win32Exception: can't open " + url);
            }
        }
    }
}
