/*
 * Reset sets a nullable int to null through ref, so HasValue becomes false.
 */
namespace Client.Components
{
    internal sealed class SelectionSerializer
    {
        internal static void Reset(ref int? target)
        {
            target = default(int?);
        }
    }
}
