namespace Model.Client
{
    /// <summary>
    /// The culture the program runs in; previousOutput holds its name for the code that formats
    /// dates and numbers with it.
    /// </summary>
    public sealed class QueueResolverFunctionType
    {
        public QueueResolverFunctionType(string cultureName)
        {
            previousOutput = cultureName;
        }

        public static string previousOutput;
    }
}
