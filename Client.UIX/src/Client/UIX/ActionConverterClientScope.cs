/*
 * Declares a sealed class whose only member is a static readonly Instance field of its own type.
 */
namespace Client.UIX
{
   internal sealed class ActionConverterClientScope
   {
      internal static readonly ActionConverterClientScope Instance;
   }
}
