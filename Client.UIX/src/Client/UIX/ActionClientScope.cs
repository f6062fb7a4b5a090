/*
 * Declares a sealed class whose only member is a static readonly Instance field of its own type.
 */
namespace Client.UIX
{
   internal sealed class ActionClientScope
   {
      protected internal static readonly ActionClientScope Instance;
   }
}
