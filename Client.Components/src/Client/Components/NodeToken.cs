/*
 * FreeComponent defers to DomainEntity.AreEqual, so whether two entities match follows that
 * method's rules.
 */
using Model;

namespace Client.Components
{
    internal sealed class NodeToken
    {
        internal static bool FreeComponent(DomainEntity left, DomainEntity right)
        {
            return DomainEntity.AreEqual(left, right);
        }
    }
}
