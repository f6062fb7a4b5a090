using GarsaVik.Client.LayoutControls.Tools.Theme;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace Client.UIX
{
   public sealed class App : Application
   {

      #region Static constructor
      /// <summary>
      /// Overriding on FrameworkElement makes the theme's tooltip timing the default for every
      /// element that does not set its own value. A static constructor runs once per AppDomain, so
      /// each override is applied only once.
      /// </summary>
      static App()
      {
         ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(FrameworkElement),
            new FrameworkPropertyMetadata(GarsaVik.Client.LayoutControls.Tools.Theme.GarsaVikParameters.Common.ToolTipShowDuration));

         ToolTipService.InitialShowDelayProperty.OverrideMetadata(typeof(FrameworkElement),
            new FrameworkPropertyMetadata(GarsaVik.Client.LayoutControls.Tools.Theme.GarsaVikParameters.Common.ToolTipInitialShowDelay));
      }
      #endregion

      /// <summary>
      /// How this process was started: as the main terminal or as one of its copies (Main reads a
      /// copy's command line into it).
      /// </summary>
      public static Client.ProgramSettings.MultiWindowSettings CopyInfo => Client.ProgramSettings.MultiWindowSettings.Current;

      /// <summary>
      /// A copy keeps its layout beside the main one, numbered: Layout.xml gives Layout2.xml.
      /// </summary>
      public static String GetCopyLayoutFilePath(String layoutFilePath)
      {
         return String.Concat(layoutFilePath.Replace(".xml", ""), CopyInfo.Number, ".xml");
      }

      /// <summary>
      /// The icon the taskbar shows over a copy's button.
      /// </summary>
      public static System.Windows.Media.Imaging.BitmapImage GetAppIcon()
      {
         return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Client.LayoutControls;component/Themes/Images/Blank.png"));
      }

      public App(String skinThemeName)
      {
         var version = Environment.OSVersion.Version;

         // Windows 7 taskbar integration
         if (version.Major > 6 || ( version.Major == 6 && version.Minor >= 1 ) )
         {
            // Application ID
            NativeMethods.SetCurrentProcessExplicitAppUserModelID(AppResources.GarsaVikTradeStationApplicationID);
         }

         this.InitializeTheme(skinThemeName);
      }

      #region Win32 Helper Classes

      internal static class NativeMethods
      {
         // Required for Windows7 taskbar integration
         [DllImport("shell32.dll")]
         public static extern void SetCurrentProcessExplicitAppUserModelID([MarshalAs(UnmanagedType.LPWStr)] String appId);
      }

      #endregion

      private void InitializeTheme(String skinThemeName)
      {
         // The application theme is applied before the colour scheme, which is chosen on top of
         // it.
         ThemeManager.SetApplicationTheme();

         var colorSchemeName = ThemeManager.ColorSchemeName.Classic;
         // Only the command-line constant selects White. Any other name, including null,
         // keeps the default scheme.
         switch (skinThemeName)
         {
            case GarsaVikConstants.GarsaVikTradeStationCommandLine:
               colorSchemeName = ThemeManager.ColorSchemeName.White;
                  break;
         }

         ThemeManager.SetColorScheme(colorSchemeName);
      }
   }
}
