/*
 * Names three lock modes: read, upgradeable read and write.
 */
namespace GarsaVik.Common.Tools.Helpers
{
    public enum SlimLockMode
    {
        Read,
        UpgradeableRead,
        Write
    }
}
