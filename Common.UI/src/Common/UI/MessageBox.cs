namespace Common.UI {
   /// <summary>
   /// Shows a text as the program's own message box (DialogFactory.OpenMessageBox) and waits for it.
   /// </summary>
   public static class MessageBox {
      public static bool? Show(string text, GarsaVik.Model.Client.Login.Enums.MessageType type, bool autoClosing) {
         return DialogFactory.OpenMessageBox(text, type, autoClosing).OpenQueue();
      }
   }
}
