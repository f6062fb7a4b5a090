namespace Common.Tools
{
    internal sealed class DeploymentEditorClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly DeploymentEditorClientScope versionList;
    }
}
