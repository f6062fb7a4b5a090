/*
 * Registers two resolve handlers on an event source obtained from
 * OutlineServiceFunctionType.FreeDatabase, then loads one embedded assembly under a name derived
 * from the current assembly's full name. ResolveAssembly answers a request that matches that
 * derived name by reading a resource of the same name through
 * PcitureProviderClientScope.SearchStream and building an assembly from the bytes. ResolveResource
 * returns the loaded assembly when one of its listed names matches the request. Calling the empty
 * FreeDatabase triggers the static constructor, so both handlers are registered before any later
 * resolve.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Common.UI {
   internal sealed class CommandLayoutClientScope {
      private static readonly Assembly embeddedAssembly;

      static CommandLayoutClientScope() {
         QueueScopeFunctionType.FreeDatabase(OutlineServiceFunctionType.FreeDatabase(),
                                             new ResolveEventHandler(ResolveResource));
         SelectionListFunctionType.FreeDatabase(OutlineServiceFunctionType.FreeDatabase(),
                                                new ResolveEventHandler(ResolveAssembly));
         Assembly assembly = EmulatorStreamFunctionType.FreeDatabase();
         String name = GetEmbeddedName(assembly);
         // The field is set only after both handlers are registered. A resolve raised while it is
         // still loading therefore sees null, and ResolveResource returns null.
         embeddedAssembly=DeviceStreamFunctionType.FreeDatabase(name);
      }

      public CommandLayoutClientScope() { }

      internal static void FreeDatabase() { }

      private static Assembly ResolveAssembly(Object sender,
                                              ResolveEventArgs args) {
         Assembly assembly = EmulatorStreamFunctionType.FreeDatabase();
         String name = GetEmbeddedName(assembly);
         // A request whose name does not match returns null, so other handlers or the default
         // lookup can answer it.
         if(OutlineLayoutFunctionType.FreeDatabase(MemoryEditorFunctionType
                                                   .FreeDatabase(args),
                                                   name)) {
            Stream stream = FunctionResolverFunctionType.FreeDatabase(assembly, name);
            Byte[] data = PcitureProviderClientScope.SearchStream(97L, stream);
            return IconOptionsFunctionType.FreeDatabase(data);
         }
         return null;
      }

      /// <summary>
      /// Cuts the full name at the index the helper reports for ','. For example, 'Lib,
      /// Culture=neutral' keeps 'Lib', while a negative index leaves the name whole. The result is
      /// then combined with '&amp;' by PathManagerFunctionType.
      /// </summary>
      private static String GetEmbeddedName(Assembly assembly) {
         String fullName = WindowEventArgsFunctionType.FreeDatabase(assembly);
         int index = BitmapEventArgsFunctionType.FreeDatabase(fullName, ',');
         if(index >= 0) {
            fullName= FunctionLayoutFunctionType.FreeDatabase(fullName, 0, index);
         }
         return PathManagerFunctionType.FreeDatabase(fullName, (Object)'&');
      }

      private static Assembly ResolveResource(Object sender,
                                              ResolveEventArgs args) {
         // With no embedded assembly loaded, the method returns null. Otherwise it returns the
         // assembly only when one of the names listed for it matches the request.
         if(!Equals(CommandLayoutClientScope.embeddedAssembly, null)) {
            if(StoreOptionsFunctionType.FreeDatabase(CommandLayoutClientScope.embeddedAssembly)
                                       .Any(name => TemplateProviderClientScope
                                                .FreeDatabase(name,
                                                               MemoryEditorFunctionType
                                                                  .FreeDatabase(args)))) {
               return CommandLayoutClientScope.embeddedAssembly;
            }
            return null;
         }
         return CommandLayoutClientScope.embeddedAssembly;
      }
   }
}
