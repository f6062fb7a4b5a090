namespace Common.Tools
{
    /// <summary>
    /// One shared instance, built when the type is first used and never reassigned.
    /// </summary>
    internal sealed class TemplateServiceClientScope
    {
        // FIELDS //

        protected internal static readonly TemplateServiceClientScope versionList = new TemplateServiceClientScope();
    }
}
