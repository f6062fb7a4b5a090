/*
 * Holds one internal protected static readonly field of its own type, which stays null.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DeviceSerializerFunctionType
    {  
        #region Private
        internal protected static readonly DeviceSerializerFunctionType? versionList;
        #endregion
    }
}
