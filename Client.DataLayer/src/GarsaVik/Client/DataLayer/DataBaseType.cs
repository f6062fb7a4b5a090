/*
 * Names two database kinds, with Base as 0 and Client as 1.
 */
namespace GarsaVik.Client.DataLayer
{
    public enum DataBaseType
    {
        Base,
        Client
    }
}
