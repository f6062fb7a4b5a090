/*
 * Entity with a settable Timestamp that is stored as a byte array.
 */
namespace Model
{
    public interface ITimestamped
    {
        byte[] Timestamp { get; set; }
    }
}
