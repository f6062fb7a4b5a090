/*
 * A domain event carrying one tick, kept in a read-only field.
 */
namespace Model
{
    public sealed class DiskScopeFunctionType : DomainEvent
    {
        public readonly Tick messageToken;

        public DiskScopeFunctionType(Tick messageToken)
        {
            this.messageToken = messageToken;
        }
    }
}
