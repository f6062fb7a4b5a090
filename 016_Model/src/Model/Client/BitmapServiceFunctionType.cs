using System;

namespace Model.Client
{
    /// <summary>
    /// The user manager: the logged-in user and the server's time.
    /// </summary>
    public interface BitmapServiceFunctionType
    {
        /// <summary>
        /// The user's full name.
        /// </summary>
        string Fio { get; }

        DateTime GetServerTime();
    }

    /// <summary>
    /// <see cref="BitmapServiceFunctionType.GetServerTime"/> under the name the callers use.
    /// </summary>
    public static class BitmapServiceFunctionTypeNames
    {
        public static DateTime SortSolution(this BitmapServiceFunctionType userManager)
        {
            return userManager.GetServerTime();
        }
    }
}
