/*
 * Implements ICommand for one typed argument by casting the WPF parameter to T0 in both the check
 * and the action. CanExecuteChanged only forwards subscribers to helpers.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Common.UI {
   public sealed class TypedCommand<T0> : ICommand {
      private readonly Action<T0> execute;
      private readonly Func<T0, Boolean> canExecute;

      public TypedCommand(Action<T0> execute,
                                     Func<T0, Boolean> canExecute = null) {
         if(execute == null) {
            throw new ArgumentNullException(ControlOptionsClientScope.FreeDatabase(1));
         }
         this.execute=execute;
         this.canExecute=canExecute;
      }

      #region ICommand Members

      [DebuggerStepThrough]
      public bool CanExecute(object parameter) {
         // A null parameter casts cleanly for a reference or nullable T0 but throws for a
         // non-nullable value type, as does a value of the wrong type.
         return canExecute != null ? canExecute((T0)parameter) : true;
      }

      public event EventHandler CanExecuteChanged {
         add => SymbolProviderClientScope.FreeDatabase(value);
         remove => PackageSerializerClientScope.FreeDatabase(value);
      }

      public void Execute(object parameter) {
         // The same cast rules apply here, and no check is repeated before the action runs.
         execute((T0)parameter);
      }

      #endregion
   }
}
