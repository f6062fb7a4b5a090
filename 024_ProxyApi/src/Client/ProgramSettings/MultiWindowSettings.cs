namespace Client.ProgramSettings
{
    /// <summary>
    /// Settings of this terminal window among the copies the terminal starts.
    /// </summary>
    public sealed class MultiWindowSettings
    {
        public static MultiWindowSettings Current { get; } = new MultiWindowSettings();

        /// <summary>
        /// True in a window started as a copy of the main terminal.
        /// </summary>
        public bool IsCopy { get; set; }
    }
}
