namespace Common.Tools
{
    /// <summary>
    /// One shared instance, built when the type is first used and never reassigned.
    /// </summary>
    internal sealed class StoreEventArgsClientScope
    {
        // FIELDS //

        protected internal static readonly StoreEventArgsClientScope versionList = new StoreEventArgsClientScope();
    }
}
