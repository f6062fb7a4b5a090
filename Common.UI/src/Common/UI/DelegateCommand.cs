/*
 * Implements ICommand over a parameterless action and an optional parameterless check, ignoring
 * the parameter WPF passes. Listeners added to CanExecuteChanged are kept in a private delegate
 * and also handed to SymbolProviderClientScope.FreeDatabase. SortProcess raises the private
 * delegate, but only when a check was supplied.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Common.UI {
   public sealed class DelegateCommand : ICommand {
      private readonly Action execute;
      private readonly Func<Boolean> canExecute;

      #region ICommand Members

      [DebuggerStepThrough]
      public bool CanExecute(object parameter) {
         // With no check supplied, the command always reports that it can run.
         return canExecute != null ? XmlFileOptionsClientScope.FreeDatabase(canExecute) : true;
      }

      public DelegateCommand(Action execute,
                                    Func<Boolean> canExecute = null) {
         if(execute == null) {
            // A null action is rejected at construction, so Execute never needs to test for it.
            throw new ArgumentNullException(ControlOptionsClientScope.FreeDatabase(1));
         }
         this.execute=execute;
         this.canExecute=canExecute;
      }

      #endregion

      private EventHandler canExecuteChanged;

      #region ICommand Members

      /// <summary>
      /// Each subscriber is tracked twice: it is combined into canExecuteChanged and passed to a
      /// helper. Remove undoes both, so additions and removals must stay paired.
      /// </summary>
      public event EventHandler CanExecuteChanged {
         add {
            canExecuteChanged = (EventHandler)(Object)XmlFileDictionaryClientScope.FreeDatabase(canExecuteChanged, value);
            SymbolProviderClientScope.FreeDatabase(value);
         }

         remove {
            canExecuteChanged = (EventHandler)(Object)TemplateSiteClientScope.FreeDatabase(canExecuteChanged, value);
            PackageSerializerClientScope.FreeDatabase(value);
         }
      }

      public void Execute(object parameter) {
         TemplateTokenClientScope.FreeDatabase(execute);
      }

      #endregion

      /// <summary>
      /// A command built without a check always answers true, so no event is raised for it.
      /// </summary>
      public void SortProcess() {
         if(canExecute != null) {
            RaiseCanExecuteChanged();
         }
      }

      private void RaiseCanExecuteChanged() {
         if(canExecuteChanged != null) {
            BookmarkTypeClientScope.FreeDatabase(canExecuteChanged, this, EventArgs.Empty);
         }
      }
   }
}
