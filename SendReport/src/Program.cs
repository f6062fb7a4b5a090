/*
 * Starts a single-instance desktop process that reads the user id, e-mail, culture and error
 * message from command-line switches, sets the default thread cultures and hands those values to a
 * Container whose CreateInstances call does the remaining work. A named mutex stops a second copy,
 * which shows a message and exits. ParseArgs must run before the culture is built, since it may
 * replace the default name. Exceptions are logged, not rethrown.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using NLog;
using SendReport.Resources;

namespace SendReport.Settings
{
    class Program
    {
        #region Fields...

        /// <summary>
        /// Defaults to the culture name at startup; a -currentCulture switch overrides it.
        /// </summary>
        private static string _currentCulture = CultureInfo.CurrentCulture.Name;

        private const string AppName = "Send Report";

        private static Logger _log;
        private static Mutex _mutex;

        private static string _userId;
        private static string _userEmail;
        private static string _errorMessage;

        #endregion

        #region Main
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                bool createdNew;
                // createdNew is false when another process already owns a mutex with this name.
                _mutex = new Mutex(false, AppName, out createdNew);
                if (!createdNew)
                {
                    MessageBox.Show(Resource.PluginMain_MessageApplicationAlreadyStarted);
                    return;
                }

                GlobalDiagnosticsContext.Set("programDirectoryName", AppName);
                _log = LogManager.GetCurrentClassLogger();

                ParseArgs(args);

                // An unrecognised culture name throws here, which the catch below logs.
                var c = CultureInfo.CreateSpecificCulture(_currentCulture);
                CultureInfo.DefaultThreadCurrentCulture = c;
                CultureInfo.DefaultThreadCurrentUICulture = c;

                new Container
                {
                    UserId = _userId,
                    UserEmail = _userEmail,
                    ErrorMessage = _errorMessage
                }.CreateInstances();

                // Released only after CreateInstances returns; an exception skips this line.
                _mutex.Dispose();
            }
            catch (Exception ex)
            {
                (_log ?? LogManager.GetCurrentClassLogger()).ErrorException("Program Main", ex);
            }
        }

        private static void ParseArgs(string[] args)
        {
            try
            {
                if (args.Length == 0)
                {
                    return;
                }

                foreach (string arg in args)
                {
                    // Points just past the first colon, so "-userid:a:b" gives index 8 and the
                    // value "a:b".
                    int index = arg.IndexOf(":", StringComparison.Ordinal) + 1;

                    // Switches with no match are ignored; a repeated switch keeps its last value.
                    if (arg.StartsWith("-userid:"))
                    {
                        _userId = arg.Substring(index);
                    }
                    else if (arg.StartsWith("-useremail:"))
                    {
                        _userEmail = arg.Substring(index);
                    }
                    else if (arg.StartsWith("-currentCulture:"))
                    {
                        _currentCulture = arg.Substring(index);
                    }
                    else if (arg.StartsWith("-errormessage:"))
                    {
                        _errorMessage = arg.Substring(index);
                    }
                }
            }
            catch (Exception ex)
            {
                // _log is already set because Main creates it before calling ParseArgs.
                _log.ErrorException(ex.Message, ex);
            }
        }

        #endregion
    }
}
