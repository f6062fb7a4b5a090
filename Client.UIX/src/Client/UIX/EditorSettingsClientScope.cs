namespace Client.UIX
{
    internal sealed class EditorSettingsClientScope
    {
        internal static bool FreeDatabase(object versionList, object previousOutput)
        {
            return object.Equals(versionList, previousOutput);
        }
    }
}
