namespace Common.Tools
{
    /// <summary>
    /// One shared instance, built when the type is first used and never reassigned.
    /// </summary>
    internal sealed class VectorDesignerClientScope
    {
        // FIELDS //

        internal static readonly VectorDesignerClientScope versionList = new VectorDesignerClientScope();
    }
}
