/*
 * Builds one line of text that describes the shell association of a file extension. It calls the
 * Windows AssocQueryString function from Shlwapi for the friendly document name, the friendly
 * application name and the executable path. Each value is read with two calls: the first asks for
 * the needed buffer length, the second fills a buffer of that size.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GarsaVik.Client.ViewModel.Reports.SaveDocuments
{
    internal sealed class FileAssociationsInfo
    {
        /// <summary>
        /// The ASSOCF enum is made up of values that affect the behavior of AssocQueryString.
        /// </summary>
        [Flags]
        public enum AssocF
        {
            Init_NoRemapCLSID = 0x1,
            Init_ByExeName = 0x2,
            Open_ByExeName = 0x2,
            Init_DefaultToStar = 0x4,
            Init_DefaultToFolder = 0x8,
            NoUserSettings = 0x10,
            NoTruncate = 0x20,
            Verify = 0x40,
            RemapRunDll = 0x80,
            NoFixUps = 0x100,
            IgnoreBaseClass = 0x200,
        }

        /// <summary>
        /// Numbered from 1. Each later member takes the next integer, so reordering members changes
        /// the values sent to the native call.
        /// </summary>
        public enum AssocStr
        {
            Command = 1,
            Executable,
            FriendlyDocName,
            FriendlyAppName,
            NoOpen,
            ShellNewValue,
            DDECommand,
            DDEIfExec,
            DDEApplication,
            DDETopic
        }

        public static string GetFileAssociationsInfo(string extension)
        {
            var sb = new StringBuilder();
            // Example of the result: "FriendlyDocName: X; FriendlyAppName: Y; AppPath: Z; ", with
            // the trailing separator kept.
            sb.Append(string.Format("{0}: {1}; ", "FriendlyDocName", FileExtentionInfo(AssocStr.FriendlyDocName, extension)));
            sb.Append(string.Format("{0}: {1}; ", "FriendlyAppName", FileExtentionInfo(AssocStr.FriendlyAppName, extension)));
            sb.Append(string.Format("{0}: {1}; ", "AppPath", FileExtentionInfo(AssocStr.Executable, extension)));
            return sb.ToString();
        }

        /// <summary>
        /// CharSet.Auto picks the Unicode or ANSI entry point to suit the platform. pcchOut is both
        /// the buffer size in and the length out.
        /// </summary>
        [DllImport("Shlwapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern uint AssocQueryString(AssocF flags, AssocStr str, string pszAssoc, string pszExtra, [Out] StringBuilder pszOut, [In][Out] ref uint pcchOut);

        static string FileExtentionInfo(AssocStr assocStr, string doctype)
        {
            uint pcchOut = 0;
            // A null buffer with a length of 0 asks the function only for the required length. No
            // return code is checked, so the method returns whatever text the buffer holds.
            AssocQueryString(AssocF.Verify, assocStr, doctype, null, null, ref pcchOut);

            var pszOut = new StringBuilder((int)pcchOut);
            AssocQueryString(AssocF.Verify, assocStr, doctype, null, pszOut, ref pcchOut);
            return pszOut.ToString();
        }
    }
}
