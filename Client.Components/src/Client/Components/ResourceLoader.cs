/*
 * FreeComponent defers to DomainEntity.AreNotEqual, so the inequality result follows that method's
 * rules.
 */
using Model;

namespace Client.Components
{
    internal sealed class ResourceLoader
    {
        internal static bool FreeComponent(DomainEntity left, DomainEntity right)
        {
            return DomainEntity.AreNotEqual(left, right);
        }
    }
}
