/*
 * Kinds of data change, with implicit values: Added is 0 and Modified is 1.
 */
namespace GarsaVik.Model.DataAccess
{
    public enum DataChangeType
    {
        Added,
        Modified
    }
}
