/*
 * Implements ICommand by passing the WPF parameter on to an Action<object>, while the optional
 * check takes no argument and so cannot see it. CanExecuteChanged is not stored here: add and
 * remove only forward the handler to two helpers.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Common.UI {
   public sealed class ObjectParameterCommand : ICommand {
      private readonly Action<object> execute;
      private readonly Func<Boolean> canExecute;

      public ObjectParameterCommand(Action<object> execute) : this(execute, null) { }

      public ObjectParameterCommand(Action<object> execute,
                                   Func<Boolean> canExecute) {
         if(execute == null) {
            // A null action is rejected up front, so Execute never tests for it.
            throw new ArgumentNullException(ControlOptionsClientScope.FreeDatabase(1));
         }
         this.execute=execute;
         this.canExecute=canExecute;
      }

      #region ICommand Members

      [DebuggerStepThrough]
      public bool CanExecute(object parameter) {
         // Without a check, the command always reports that it can run.
         return canExecute != null ? XmlFileOptionsClientScope.FreeDatabase(canExecute) : true;
      }

      public event EventHandler CanExecuteChanged {
         add => SymbolProviderClientScope.FreeDatabase(value);
         remove => PackageSerializerClientScope.FreeDatabase(value);
      }

      public void Execute(object parameter) {
         SolutionLayoutClientScope.FreeDatabase(execute, parameter);
      }

      #endregion
   }
}
