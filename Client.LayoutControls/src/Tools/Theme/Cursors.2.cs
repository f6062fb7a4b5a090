/*
 * Loads custom cursor files from this assembly's Themes/Cursors resources on first access and
 * caches each one in a static field.
 */
using System;
using System.Windows;
using System.Windows.Input;
using GarsaVik.Client.Infrastructure;

namespace GarsaVik.Client.LayoutControls.Tools.Theme
{
    public static class Cursors
    {
        private const string BasePath = "/Client.LayoutControls;component/Themes/Cursors/";

        public static Cursor ClosedHand
        {
            get
            {
                // The ?? assignment caches whatever GetCursor returns, including the Arrow
                // fallback, so a failed load is not retried.
                return _closedHand ?? (_closedHand = GetCursor("closed-hand.cur"));
            }
        }

        public static Cursor OpenHand
        {
            get
            {
                return _openHand ?? (_openHand = GetCursor("open-hand.cur"));
            }
        }

        public static Cursor SizeVertical
        {
            get { return _sizeVertical ?? (_sizeVertical = GetCursor("size-vertical.cur")); }
        }

        public static Cursor SizeHorizontal
        {
            get { return _sizeHorizontal ?? (_sizeHorizontal = GetCursor("size-horizontal.cur")); }
        }

        private static Cursor _closedHand;
        private static Cursor _openHand;
        private static Cursor _sizeVertical;
        private static Cursor _sizeHorizontal;


        private static Cursor GetCursor(string name)
        {
            try
            {
                // The path is a pack-relative URI. When no stream comes back, the standard Arrow
                // cursor is used instead.
                var resourceStreamInfo = Application.GetResourceStream(new Uri(BasePath + name, UriKind.Relative));
                if (resourceStreamInfo != null)
                {
                    return new Cursor(resourceStreamInfo.Stream);
                }
                return System.Windows.Input.Cursors.Arrow;
            }
            catch (Exception e)
            {
                // Any failure while loading, such as an unreadable cursor file, is reported under
                // the Cursors category and replaced with Arrow, so callers never receive null.
                FakeErrorSender.SendFakeError(new ExceptionEventArgs(e.Message, e), "Cursors");
                return System.Windows.Input.Cursors.Arrow;
            }
        }
    }
}
