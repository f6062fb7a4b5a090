namespace GarsaVik.Common.Contracts.Client.Errors
{
    /// <summary>
    /// Ошибки выполнения операций с пользователем
    /// </summary>
    public enum ManagementUserErrorCode
    {
        /// <summary>
        /// Ordinals are implicit, 0 to 2. Reordering changes the codes that clients see.
        /// </summary>
        UserWithSameLoginNameIsPresent,
        UserWithSameEmailIsPresent,
        OldPasswordNotValid
    }
}
