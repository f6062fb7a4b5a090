namespace Model.Client
{
    /// <summary>
    /// A line of the compiler's output: an error or warning with where it stands in the source.
    /// </summary>
    public sealed class CompilationOutput
    {
        public CompilationOutput(string fileName, int line, int column, string errorNumber, string message, bool isWarning)
        {
            FileName = fileName;
            Line = line;
            Column = column;
            ErrorNumber = errorNumber;
            Message = message;
            IsWarning = isWarning;
        }

        public string FileName { get; }

        public int Line { get; }

        public int Column { get; }

        public string ErrorNumber { get; }

        public string Message { get; }

        public bool IsWarning { get; }
    }
}
