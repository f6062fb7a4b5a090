/*
 * Runs an action with the WPF wait cursor shown. Any exception is reported in an error message box
 * instead of propagating, and the cursor override is cleared in every case.
 */
using System;
using System.Windows;
using System.Windows.Input;
namespace Common.Tools
{
    public static class WaitCursorGuard {
        /// <summary>
        /// 对指定的程序块使用异常捕获包裹。
        /// </summary>
        /// <param name="block"></param>
        public static void FreeComponent(Action block) {
            if (block == null)
            {
                throw new ArgumentNullException("block");
            }
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                block();
            }
            catch (Exception x)
            {
                MessageBoxResult result = MessageBox.Show(x.Message, "错误漏洞", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Setting null removes the override, so each element's normal cursor comes back.
                Mouse.OverrideCursor = null;
            }
        }
    }
}
