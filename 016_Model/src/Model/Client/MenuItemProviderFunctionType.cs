namespace Model.Client
{
    /// <summary>
    /// The user logged in: carries the user's name.
    /// </summary>
    public sealed class MenuItemProviderFunctionType : PathScopeFunctionType
    {
        public MenuItemProviderFunctionType(string userName)
        {
            rootLog = userName;
        }

        public readonly string rootLog;
    }
}
