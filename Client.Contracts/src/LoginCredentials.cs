using System;
using Client.Contracts.Model;
using Common.Tools;
namespace Client.Contracts
{
    public sealed class LoginCredentials
    {
        private string _userName;
        private string _userPassword;

        /// <summary>
        /// A blank user name is rejected, but the password may be null or empty.
        /// </summary>
        public LoginCredentials(string userName, string userPassword)
        {
 if (AssistantLoader.FreeDatabase(userName))
 {
  throw new ArgumentNullException(ComponentLayout.FreeDatabase(16));
 }
 UserName = userName;
 UserPassword = userPassword;
}
public string UserName
{
 get
 {
  return _userName;
 }
 private set
 {
  _userName = value;
 }
}
public string UserPassword
{
 get
 {
  return _userPassword;
 }
 private set
 {
  _userPassword = value;
 }
}
/// <summary>
/// Credentials are equal when both the name and the password match. Reference equality, including
/// two nulls, short-circuits to true.
/// </summary>
public static bool operator ==(LoginCredentials left,
LoginCredentials right)
{
 if (MenuItemOptions.FreeDatabase(left, right))
 {
  return true;
 }
 if ((object)left == null || (object)right == null)
 {
  return false;
 }
 if (ClientList.FreeDatabase(left.UserName,
right.UserName))
 {
  if (ClientList.FreeDatabase(left.UserPassword,
right.UserPassword))
  {
   return true;
  }
 }
 return false;
}
public static bool operator !=(LoginCredentials left, LoginCredentials
right)
{
 return !(left == right);
}

        /// <summary>
        /// Hashes the name and the password together, in line with ==, so equal credentials share a
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
 return AddinStack.FreeDatabase(ActivityResolver.FreeDatabase(ComponentLayout.FreeDatabase(1), UserName, UserPassword));
}
public override bool Equals(object obj)
{
 LoginCredentials other = obj as LoginCredentials;
 return other != null && this == other;
}
}
}
