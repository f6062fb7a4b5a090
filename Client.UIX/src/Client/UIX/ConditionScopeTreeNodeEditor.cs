namespace Client.UIX
{
    internal sealed class ConditionScopeTreeNodeEditor
    {
        internal static bool FreeDatabase(System.Threading.Tasks.Task versionList, System.TimeSpan previousOutput)
        {
            return versionList.Wait(previousOutput);
        }
    }
}
