using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using GarsaVik.Client.ViewModel.Market;
using Xunit;

namespace Tests.Components
{
    /// <summary>
    /// The signal editor of the market watch: which of its checks count depends on how the signal
    /// notifies.
    /// </summary>
    public class SignalEditorTests
    {
        private static INotifyDataErrorInfo Editor()
        {
            var type = typeof(Client.Components.MainCommands).Assembly.GetType("Client.Components.PageHelper");
            var instruments = new ReadOnlyObservableCollection<InstrumentVm>(new ObservableCollection<InstrumentVm>());
            return (INotifyDataErrorInfo)Activator.CreateInstance(type, instruments, false);
        }

        private static void Set(object editor, string name, object value)
        {
            editor.GetType().GetProperty(name).SetValue(editor, value);
        }

        [Fact]
        public void AnAlertReportsItsTimeoutButNotThePhone()
        {
            // An alert is the notification the editor starts with (choosing another one composes
            // its message through a WPF converter, which does not load here).
            var editor = Editor();
            // The market watch seeds a new signal's phone with "+7", which the digits-only check
            // rejects; an alert's timeout may be 0 to 120 seconds.
            Set(editor, "SmsPhone", "+7");
            Set(editor, "SelectedTimeout", 121);

            Assert.True(editor.HasErrors);
            Assert.NotNull(editor.GetErrors("SelectedTimeout"));
            Assert.Null(editor.GetErrors("SmsPhone"));

            Set(editor, "SelectedTimeout", 120);
            Assert.False(editor.HasErrors);
        }

        [Fact]
        public void AClearedSymbolIsTaken()
        {
            // The symbol list's selection is cleared.
            var editor = Editor();
            Set(editor, "SelectedSymbol", null);

            Assert.Null(editor.GetType().GetProperty("SelectedSymbol").GetValue(editor));
            Assert.False(editor.HasErrors);
        }
    }
}
