using GarsaVik.Model.Exceptions;

namespace Model.Client
{
    public static class ActivitySiteFunctionType
    {
        /// <summary>
        /// The name of a server error code.
        /// </summary>
        public static string FreeComponent(ServerErrorCode code)
        {
            return code.ToString();
        }
    }
}
