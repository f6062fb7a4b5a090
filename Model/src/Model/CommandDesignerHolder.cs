/*
 * Static DomainEntity slot named Designer; it stays null until assigned.
 */
namespace Model
{
    internal sealed class CommandDesignerHolder
    {
        internal static DomainEntity Designer;
    }
}
