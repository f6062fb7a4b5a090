/*
 * Declares a marker attribute with no data for parameters, applied at most once and inherited.
 */
namespace Common.UI {
   [global::System.AttributeUsage(
      global::System.AttributeTargets.Parameter,
      AllowMultiple = false,
      Inherited = true)]
   public sealed class InvokerParameterNameAttribute : global::System.Attribute {
      public InvokerParameterNameAttribute() { }
   }
}
