namespace GarsaVik.Client.ViewModel
{
    using System;
    using System.Linq;
    using global::Common.UI;
    using GarsaVik.Model.Client.Login.Enums;
    using global::Model.Client;
    using ResourcesLocalization;

    /// <summary>
    /// Confirmations asked before compiled programs go to testing or to program management.
    /// </summary>
    internal static class ReplaceBinariesManager
    {
        /// <summary>
        /// Asks whether <paramref name="binary"/> is to be sent; <paramref name="message"/> takes the
        /// program name as {0}. True when the user confirms.
        /// </summary>
        public static bool ConfirmationMessage(ProgramBinary binary, string message, string secondaryMessage)
        {
            var dialog = SolutionOptionsClientScope.ClearSymbol(string.Format(message, binary.Name), MessageType.Question, false);
            dialog.InsertDatabase = Resources.ReplaceBinariesManager_SendToConfirmation_Header;
            if (!string.IsNullOrWhiteSpace(secondaryMessage))
                dialog.ResolveDevice = secondaryMessage;
            dialog.DetachActivity = true;
            return dialog.OpenQueue() == true;
        }

        /// <summary>
        /// Asks whether the programs already held (Item1) are to be replaced by the new ones (Item2).
        /// Pairs with no old program need no answer; when none has one, the answer is yes.
        /// </summary>
        public static bool OverwriteFilesMessage(Tuple<ProgramBinary, ProgramBinary>[] binaries, bool toManagement)
        {
            var pairs = binaries.Where(p => p.Item1 != null).ToArray();
            if (pairs.Length == 0)
                return true;

            var files = string.Join(Environment.NewLine, pairs.Select(p =>
                string.Format(Resources.ReplaceBinariesManager_FileInfoFormat, Resources.ReplaceBinariesManager_Replace, p.Item1.Name) + Environment.NewLine +
                string.Format(Resources.ReplaceBinariesManager_FileInfoFormat, Resources.ReplaceBinariesManager_ReplaceBy, p.Item2.Name)));

            var dialog = SolutionOptionsClientScope.ClearSymbol(
                toManagement ? Resources.ReplaceBinariesManager_SendToManagementConfirmation_Secondary : Resources.ReplaceBinariesManager_SendToTestConfirmation,
                MessageType.Question, false);
            dialog.InsertDatabase = Resources.ReplaceBinariesManager_SendToConfirmation_Header;
            dialog.ResolveDevice = files;
            dialog.ProcessTextFile = Resources.ReplaceBinariesManager_Overwrite_Button_Text;
            dialog.DetachActivity = true;
            return dialog.OpenQueue() == true;
        }
    }
}
