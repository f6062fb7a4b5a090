using System;

namespace Model.Client
{
    /// <summary>
    /// The user manager: the logged-in user and the server's time.
    /// </summary>
    public interface IUserManager
    {
        /// <summary>
        /// The user's full name.
        /// </summary>
        string Fio { get; }

        DateTime GetServerTime();

        /// <summary>
        /// The logged-in user's login and id, whether support is reached without the report's
        /// support address, and the logon check of a login and password.
        /// </summary>
        string UserName { get; }
        string UserId { get; }
        bool IsUserLoggedOn { get; }
        System.Threading.Tasks.Task LogOnUser(string userName, string password);
    }

    /// <summary>
    /// <see cref="IUserManager.GetServerTime"/> under the name the callers use.
    /// </summary>
    public static class UserManagerNames
    {
        public static DateTime SortSolution(this IUserManager userManager)
        {
            return userManager.GetServerTime();
        }
    }
}
