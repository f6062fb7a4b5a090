using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Model.Client;

namespace GarsaVik.Client.ViewModel
{
    /// <summary>
    /// Runs a command only when it can run; a command of several values takes them as one array.
    /// </summary>
    public static class CommandExtensions
    {
        public static bool ExecuteIfCan(this ICommand command, object parameter = null)
        {
            if (command == null || !command.CanExecute(parameter))
                return false;
            command.Execute(parameter);
            return true;
        }

        public static bool ExecuteIfCan<T1, T2>(this ICommand command, T1 first, T2 second)
        {
            return command.ExecuteIfCan(new object[] { first, second });
        }

        public static bool CanExecute(this ICommand command)
        {
            return command.CanExecute(null);
        }

        public static void Execute(this ICommand command)
        {
            command.Execute(null);
        }

        /// <summary>
        /// The programs of the tester repository that a program stands for: the program itself and
        /// the trade systems made from it.
        /// </summary>
        public static IEnumerable<ProgramBinary> FindProgramBinaries(this ITesterRepository repository, Guid programId)
        {
            return repository.FindAll().Where(b => b.Id == programId
                || b is TradeSystemBinary && ((TradeSystemBinary)b).TradeSystemInfo.ParentId == programId);
        }
    }
}
