/*
 * Adds extension methods that run an ICommand only after its check passes, with overloads that
 * pack two or three arguments into one object array. It also keeps two shared do-nothing commands,
 * keyed by the answer their check always gives. The static constructor builds that map once,
 * before any member is used, and ResolveAddin looks a command up in it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Common.UI {
   public static class CommandExecutionExtensions {
      /// <summary>
      /// Holds exactly two entries, under false and true, and is filled only in the static
      /// constructor.
      /// </summary>
      private static readonly Dictionary<bool, ICommand> commands;

      static CommandExecutionExtensions() {
         Dictionary<bool, ICommand> map = BookmarkSiteClientScope.FreeDatabase();
         // The check of each stored command returns its own key, so the command under false never
         // reports that it can run.
         ReferenceInvokerClientScope.FreeDatabase(map, false, new DelegateCommand(() => { }, () => false));
         ReferenceInvokerClientScope.FreeDatabase(map, true, new DelegateCommand(() => { }, () => true));
         commands = map;
      }

      /// <summary>
      /// A null command or a failed check at MenuManagerClientScope.FreeDatabase returns false
      /// without running anything; only a passing check reaches
      /// AspectLoaderClientScope.FreeDatabase and gives true.
      /// </summary>
      public static bool SplitAddin(this ICommand command,
                                    Object parameter = null) {
         if(command == null) {
            return false;
         }
         if(!MenuManagerClientScope.FreeDatabase(command, parameter)) {
            return false;
         }
         AspectLoaderClientScope.FreeDatabase(command, parameter);
         return true;
      }

      /// <summary>
      /// ConnectBookmark and ShowPane are the check half and the run half of SplitAddin, each
      /// called with a null parameter.
      /// </summary>
      public static bool ConnectBookmark(this ICommand command) {
         return MenuManagerClientScope.FreeDatabase(command, null);
      }

      public static void ShowPane(this ICommand command) {
         AspectLoaderClientScope.FreeDatabase(command, null);
      }

      public static bool SplitAddin<T>(this ICommand command, T parameter) {
         return SplitAddin(command, (Object)parameter);
      }

      public static bool
         SplitAddin<T1, T2>(this ICommand command,
                            T1 first,
                            T2 second) {
         // The pair arrives as a two-element array, the layout TwoArgumentCommand unpacks by
         // index.
         return SplitAddin(command, (Object)new Object[] { first, second, });
      }

      public static bool
         SplitAddin<T1, T2, T3>(this ICommand command,
                                T1 first,
                                T2 second,
                                T3 third) {
         // The three-element array matches what ThreeArgumentCommand casts element by element.
         return SplitAddin(command, (Object)new Object[] { first, second, third, });
      }

      /// <summary>
      /// For example, false returns the shared command that never reports it can run.
      /// </summary>
      public static ICommand ResolveAddin(bool canExecute) {
         return VectorAttributeClientScope.FreeDatabase(CommandExecutionExtensions.commands,
                                                        canExecute);
      }
   }
}
