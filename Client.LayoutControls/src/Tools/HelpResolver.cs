/*
 * Builds a help page address from a fixed base, a language folder chosen from the current UI
 * culture and a page path chosen per component, then hands that address to the shell to open.
 * OpenMainComponetHelp maps known component names to page paths. OpenHelpFor maps a component
 * Guid, and only Guid.Empty gets a page path there. A failure to launch is shown in a message box
 * rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;
using GarsaVik.Client.Infrastructure;
using GarsaVik.Client.Localization;

namespace GarsaVik.Client.LayoutControls.Tools
{
    ///<summary>
    /// Provides methods for showing online help for GarsaVik applications
    ///</summary>
    public static class HelpResolver
    {
        private const string BaseUrl = "https://help.example/";
        private const string RuCode = "ru/";
        private const string EnCode = "en/";
        private const string BaseMakUrl = "faq/";

        public static void OpenMainComponetHelp(string componentName)
        {
            var compId = string.Empty;
			// Names that are not listed keep the empty page path, so the call opens the language
			// root of the help site.
			switch (componentName)
            {
                case WellKnownComponents.WorkspaceFramework:
                    compId = "todolist";
                    break;
                case WellKnownComponents.DataArchiver:
                    compId = "archiver/main";
                    break;
                case WellKnownComponents.DucoAnalyticsPlatform:
                    compId = "atlabl_card/atlabl_card";
                    break;
                case WellKnownComponents.BimWorkSet:
                    compId = "modeling/intro";
                    break;
                case WellKnownComponents.ExDBManager:
                    compId = "Manager/Shell/Start";
                    break;
                case WellKnownComponents.DucoAnalyticsPlatformSolution:
                    compId = "card_all/card_all";
                    break;
                case WellKnownComponents.DataConverter:
                    compId = "converter_data/converter_data";
                    break;
            }

            // For example, DataArchiver under a Russian UI culture gives the base, then "ru/",
            // then "archiver/main".
            var helpUrl = string.Concat(GetLocalizedBaseUrl(), compId);
            OpenUrl(helpUrl);
        }

        /// <summary>
        /// Opens help URL for specified component Id
        /// <param name="componentId">Id of the component</param>
        /// </summary>
        public static void OpenHelpFor(Guid componentId)
        {
            var compId = string.Empty;
            if (componentId.Equals(Guid.Empty))
            {
                // Every other Guid keeps the empty path and also opens the language root.
                compId = "todolist";
            }
            var helpUrl = string.Concat(GetLocalizedBaseUrl(), compId);
            OpenUrl(helpUrl);
        }

        private static string GetLocalizedBaseUrl()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            // French, Italian and Russian UI cultures all get the "ru/" folder; any culture that
            // does not compare equal to one of these three gets "en/".
            var useRuHelp = culture.Equals(CultureInfo.GetCultureInfo(WellKnownLanguages.French)) ||
                            culture.Equals(CultureInfo.GetCultureInfo(WellKnownLanguages.Italian)) ||
                            culture.Equals(CultureInfo.GetCultureInfo(WellKnownLanguages.Russian));

            return string.Concat(BaseUrl, useRuHelp ? RuCode : EnCode);
        }

        private static void OpenUrl(string url)
        {
            try
            {
                // A bare URL is passed as the file name, so the shell picks the program that opens
                // it.
                Process.Start(url);
            }
            catch (Win32Exception)
            {
                // Only Win32Exception is caught here; other exceptions from Process.Start reach
                // the caller.
                MessageBox.Show(string.Format("Unable to open {0}", url));
            }
        }
	}
}
