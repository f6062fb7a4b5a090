namespace Common.Tools
{
    internal sealed class DatabaseAttributeClientScope
    {
        internal static AuthorizationContext SplitAddin
        {
            get { return AuthorizationContext.Instance; }
        }
    }
}
