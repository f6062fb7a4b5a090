/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes a string and a char and is typed to return a string.
 */
using GarsaVik.Common.Contracts.Client.Global;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class FormSiteClientScope
    {
        internal static readonly FormSiteClientScope versionList;

        internal static string FreeDatabase(string versionList, char previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
