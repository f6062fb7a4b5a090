/*
 * FreeComponent casts an object to string; null stays null, and any other type throws.
 */
namespace Client.Components
{
    internal sealed class StreamProvider
    {
        internal static string FreeComponent(object value)
        {
            return (string)value;
        }
    }
}
