/*
 * Implements ICommand for a three-argument action by expecting the WPF parameter to be an object
 * array and casting its first three elements to T0, T1 and T2. The three-argument SplitAddin
 * builds such an array. CanExecuteChanged only forwards subscribers to helpers.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Common.UI {
   public sealed class ThreeArgumentCommand<T0, T1, T2> : ICommand {
      private readonly Action<T0, T1, T2> execute;
      private readonly Func<T0, T1, T2, Boolean> canExecute;

      #region ICommand Members

      [DebuggerStepThrough]
      public bool CanExecute(object parameter) {
         if(canExecute == null) {
            return true;
         }
         // A parameter that is not an array, or has fewer than three elements, throws here. So
         // does an element that does not cast to its type argument. A null element passes only for
         // reference or nullable types.
         Object[] args = (Object[])parameter;
         return canExecute((T0)args[0], (T1)args[1], (T2)args[2]);
      }

      public ThreeArgumentCommand(Action<T0, T1, T2> execute,
                                           Func<T0, T1, T2, Boolean>
                                              canExecute = null) {
         if(execute == null) {
            // A null action is rejected at construction, so Execute does not test for it.
            throw new ArgumentNullException(ControlOptionsClientScope.FreeDatabase(1));
         }
         this.execute=execute;
         this.canExecute=canExecute;
      }

      public event EventHandler CanExecuteChanged {
         add => SymbolProviderClientScope.FreeDatabase(value);
         remove => PackageSerializerClientScope.FreeDatabase(value);
      }

      public void Execute(object parameter) {
         Object[] args = (Object[])parameter;
         // A null parameter is not skipped here, so indexing it throws.
         execute((T0)args[0], (T1)args[1], (T2)args[2]);
      }

      #endregion
   }
}
