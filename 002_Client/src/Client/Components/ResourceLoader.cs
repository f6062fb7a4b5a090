using Model;

namespace Client.Components
{
    internal sealed class ResourceLoader
    {
        internal static bool FreeComponent(CommandDesignerFunctionType left, CommandDesignerFunctionType right)
        {
            // Forwards left and right in that order and returns the static method's result.
            return CommandDesignerFunctionType.EnableImage(left, right);
        }
    }
}
