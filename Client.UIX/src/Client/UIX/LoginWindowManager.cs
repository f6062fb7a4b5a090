/*
 * Builds the login window and shows it from a separate thread. ShowPane creates a thread around
 * RunLoginThread, passing it ThreadPriority.Highest and ApartmentState.STA (WPF windows must live
 * on an STA thread), and keeps it in _loginThread. On that thread ShowLoginWindow creates the
 * control, wraps it in a window, attaches an UpdateViewModel, then positions the window and starts
 * the loading animation. The window and control properties return whatever ShowLoginWindow last
 * created and stay null until it has run.
 */
using System;
using NLog;
using Client.ProgramSettings;
using GarsaVik.Client.UIX.LoginWindow;
using Model.Client;
using System.Windows;
using System.Threading;
using GarsaVik.Client.UIX.ResourcesLocalization;
using System.Windows.Forms;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Common.UI.Windows;

namespace Client.UIX
{
  internal sealed class LoginWindowManager
  {
    /// <summary>
    /// Set only by ShowPane; each call replaces the reference held from any earlier call.
    /// </summary>
    private Thread _loginThread;

    #region Logger
    private static readonly NLog.Logger Logger = BookmarkSiteTreeNodeEditor.FreeDatabase();
    #endregion

    #region Fields
    /// <summary>
    /// The constructor assigns these without null checks, so _pluginMain must be non-null because
    /// ShowLoginWindow reads its ApplicationVersion; only _appSettings is checked for null before
    /// use.
    /// </summary>
    private readonly PluginMain _pluginMain;
    private readonly IUserManager _userManager;
    private readonly IProgramSettings _programSettings;
    private readonly IInstallerSettingsManager _appSettings;
    private readonly IWebPageAddresses _functionFactory;
    private readonly IUpdateService _updateService;
    #endregion

    #region Public methods

    public LoginWindowManager(PluginMain pluginMain, IUserManager userManager, 
      IProgramSettings programSettings, IInstallerSettingsManager appSettings, IWebPageAddresses functionFactory, 
      IUpdateService updateService)
    {
      this._pluginMain = pluginMain;
      this._userManager = userManager;
      this._programSettings = programSettings;
      this._appSettings = appSettings;
      this._functionFactory = functionFactory;
      this._updateService = updateService;
    }

    /// <summary>
    /// Returns null until CreateLoginWindow has run.
    /// </summary>
    public BaseWindow LoginWindow
    {
      get { return _loginWindow; }
    }

    private BaseWindow _loginWindow;

    public LoginWindowControl LoginWindowControl
    {
      get { return _loginWindowControl; }
    }

    private LoginWindowControl _loginWindowControl;

    /// <summary>
    /// Besides returning the window, this overwrites _loginWindow.
    /// ReturnLoginWindowWithRihgtScreenPosition reads the window size from that field, so it must
    /// be called only after this method.
    /// </summary>
    public BaseWindow CreateLoginWindow(LoginWindowControl control)
    {
      BaseWindow window = new BaseWindow();
      ActivityCollectionTreeNodeEditor.FreeDatabase(window, control);
      SymbolListTreeNodeEditor.FreeDatabase(
        window, 857d);
      WindowScopeTreeNodeEditor.FreeDatabase(window, 503d);
      IconTreeNodeEditor.FreeDatabase(window, true);
      OptionsTreeTreeNodeEditor.ClearSymbol(window, Resources.MainWindow_LoginTitle);
      // Manual is the starting value; ShowLoginWindow replaces it with CenterScreen when there are
      // no installer settings.
      DiskSiteTreeNodeEditor.FreeDatabase(window, System.Windows.WindowStartupLocation.Manual);
      _loginWindow = window;
      return _loginWindow;
    }

    public LoginWindowControl CreateLoginWindowControl()
    {
      return new LoginWindowControl(_userManager, _programSettings);
    }

    public void ShowPane()
    {
      Thread thread = TreeNodeScopeTreeNodeEditor.FreeDatabase(new ThreadStart(RunLoginThread));
      ContextEditorTreeNodeEditor.FreeDatabase(thread,
        true);
      CommandLoaderTreeNodeEditor.FreeDatabase(thread,
        ThreadPriority.Highest);
      _loginThread = thread;
      PartitionStackTreeNodeEditor.FreeDatabase(_loginThread, ApartmentState.STA);
      PartitionEditorTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(
        1533));
      MenuItemSetTreeNodeEditor.FreeDatabase(_loginThread);
      PartitionEditorTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(
        1574));
    }

    private BaseWindow ReturnLoginWindowWithRihgtScreenPosition(string displayName, BaseWindow loginWindow)
    {
      Screen targetScreen = ConnectionInfoTreeNodeEditor.FreeDatabase();
      foreach (Screen screen in SolutionDictionaryTreeNodeEditor.FreeDatabase()) {
        if (PartitionCollectionTreeNodeEditor.FreeDatabase(
          SolutionLayoutTreeNodeEditor.FreeDatabase(screen), displayName)) {
          {
            targetScreen = screen;
            break;
          }
        }
      }
      double left;
      {
        {
          {
            {
              double half, x, y;
              {
                System.Drawing.Rectangle widthBounds = ReferenceResolverTreeNodeEditor.FreeDatabase(targetScreen);
                half = WindowSerializerTreeNodeEditor.FreeDatabase(
                  ref widthBounds) * CommonHelper.DpiXScale / 2;
                // Example: a 1920-wide screen with DpiXScale 1 and an 800-wide window gives half
                // 960, left 560. With a screen origin X of 1920, x becomes 2480, which is then
                // scaled again when it is applied.
                left = half - DiskStackTreeNodeEditor.ClearSymbol(_loginWindow) * CommonHelper.DpiXScale / 2;
                {
                  System.Drawing.Rectangle originBounds = ReferenceResolverTreeNodeEditor.FreeDatabase(targetScreen);
                  x = left + StreamQueueTreeNodeEditor.FreeDatabase(
                    ref originBounds);
                  {
                    System.Drawing.Rectangle heightBounds = ReferenceResolverTreeNodeEditor.FreeDatabase(targetScreen);
                    half = BookmarkConverterTreeNodeEditor.FreeDatabase(
                      ref heightBounds) * CommonHelper.DpiYScale / 2;
                    y = half - ClientFactoryTreeNodeEditor.ClearSymbol(_loginWindow) * CommonHelper.DpiYScale / 2;
                    ActivatorHelperTreeNodeEditor.ClearSymbol(loginWindow,
                      x * CommonHelper.DpiXScale);
                    ServerSerializerTreeNodeEditor.FreeDatabase(loginWindow,
                      y * CommonHelper.DpiYScale);
                    return loginWindow;
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Passes ShowLoginWindow as an Action, so window creation runs on the thread started in
    /// ShowPane.
    /// </summary>
    private void RunLoginThread()
    {
      ProjectContextTreeNodeEditor.FreeDatabase(GroupCollectionTreeNodeEditor.FreeDatabase(),
        new Action(ShowLoginWindow));
    }

    private void ShowLoginWindow()
    {
      // The control must exist first because CreateLoginWindow embeds it and UpdateViewModel takes
      // it as an argument.
      _loginWindowControl = CreateLoginWindowControl();
      _loginWindow = CreateLoginWindow(_loginWindowControl);

      var node = new UpdateViewModel(_loginWindowControl, _updateService, _functionFactory, _programSettings, _pluginMain.ApplicationVersion);
      AspectOptionsTreeNodeEditor.ClearSymbol(_loginWindowControl, node);
      // With no installer settings there is no device name to match, so the window is centred
      // instead.
      if (_appSettings != null) {
        _loginWindow = ReturnLoginWindowWithRihgtScreenPosition(_appSettings.DeviceName, _loginWindow);
      }
      else {
        DiskSiteTreeNodeEditor.FreeDatabase(_loginWindow, System.Windows.WindowStartupLocation.CenterScreen);
      }
      _loginWindowControl.StartLoadingAnimation();
      DeploymentServiceTreeNodeEditor.FreeDatabase(_loginWindow);

      PartitionEditorTreeNodeEditor.FreeDatabase(Logger, MemoryTreeTreeNodeEditor.FreeDatabase(
        1611));
      ConnectionSetTreeNodeEditor.FreeDatabase();
    }
    #endregion
  }
}
