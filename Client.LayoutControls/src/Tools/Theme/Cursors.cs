/*
 * Loads four custom cursors from the assembly's Themes/Cursors resources. Each property loads its
 * cursor on first access and caches the result in a static field. A missing resource or a load
 * exception produces the standard Arrow cursor instead, and that fallback is cached too, so the
 * load is not retried.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;
using GarsaVik.Client.Infrastructure;

namespace GarsaVik.Client.LayoutControls.Tools.Theme
{
    /// <summary>
    /// Calls to the built-in cursors are fully qualified because this class shares the name
    /// Cursors.
    /// </summary>
    public static class Cursors
    {
        #region Constants

        private const string BasePath = "/Client.LayoutControls;component/Themes/Cursors/";

        #endregion

        #region Fields

        private static Cursor _closedHand;
        private static Cursor _openHand;
        private static Cursor _sizeVertical;
        private static Cursor _sizeHorizontal;

        #endregion

        #region Properties

        public static Cursor ClosedHand
        {
            // The first read loads the cursor and stores it, and later reads return the same
            // Cursor object.
            get { return _closedHand ?? (_closedHand = LoadCursor("ClosedHand.cur")); }
        }

        public static Cursor OpenHand
        {
            get { return _openHand ?? (_openHand = LoadCursor("OpenHand.cur")); }
        }

        public static Cursor SizeVertical
        {
            get { return _sizeVertical ?? (_sizeVertical = LoadCursor("SizeVertical.cur")); }
        }

        public static Cursor SizeHorizontal
        {
            get { return _sizeHorizontal ?? (_sizeHorizontal = LoadCursor("SizeHorizontal.cur")); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a relative pack URI such as ".../Themes/Cursors/OpenHand.cur". A null stream
        /// result returns Arrow without reporting. An exception is reported through FakeErrorSender
        /// and then also returns Arrow.
        /// </summary>
        private static Cursor LoadCursor(string fileName)
        {
            try
            {
                StreamResourceInfo resourceInfo =
                    Application.GetResourceStream(new Uri(BasePath + fileName, UriKind.Relative));
                return resourceInfo != null
                           ? new Cursor(resourceInfo.Stream)
                           : System.Windows.Input.Cursors.Arrow;
            }
            catch (Exception exception)
            {
                FakeErrorSender.SendFakeError(new ExceptionEventArgs(exception.GetType(), exception),
                                              "Ошибка при установке курсора из ресурсов приложения.");
                return System.Windows.Input.Cursors.Arrow;
            }
        }

        #endregion
    }
}
