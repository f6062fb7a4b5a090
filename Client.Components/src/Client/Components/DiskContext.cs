/*
 * An internal sealed class whose only member is a settable Message string.
 */
using System.ComponentModel.Composition;
using System.Windows;
using GarsaVik.Client.Common.Localization;
using GarsaVik.Client.ViewModel;

namespace Client.Components
{
    internal sealed class DiskContext
    {
        public string Message { get; set; }
    }
}
