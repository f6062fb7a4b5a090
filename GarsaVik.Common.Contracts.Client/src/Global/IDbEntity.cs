/*
 * Entity with the Guid identifier from IEditable plus a byte array timestamp.
 */
namespace GarsaVik.Common.Contracts.Client.Global
{
    public interface IDbEntity : IEditable
    {
        byte[] Timestamp { get;}
    }
}
