/*
 * Declares an internal attribute that accepts a string argument and discards it.
 */
using System;

namespace Common.UI {
   class AssemblyInfoAttribute : Attribute {
      public AssemblyInfoAttribute(String str) { }
   }
}
