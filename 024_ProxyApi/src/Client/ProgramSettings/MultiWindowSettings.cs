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

        /// <summary>
        /// Id of this copy's window (the -window value); 002 QueueToken names its pipes with it.
        /// </summary>
        public string WindowId { get; set; }

        public static MultiWindowSettings Instance => Current;

        public GarsaVik.Client.Localization.AppColor WindowColor { get; set; }

        /// <summary>
        /// Number of copies the server allows this user to run.
        /// </summary>
        public int ServerMultiWindowUriCount { get; set; }

        /// <summary>
        /// The command line a copy of the terminal is started with.
        /// </summary>
        public string GetCommandLineParameters(GarsaVik.Client.Localization.AppColor windowColor, string accountId, string windowId,
            bool initializedNotification, bool notInitializedNotification, int windowNumberOffset, string initData)
        {
            return string.Format("-copy -color {0} -account \"{1}\" -window {2} -initialized {3} -notinitialized {4} -offset {5} -data \"{6}\"",
                windowColor, accountId, windowId, initializedNotification, notInitializedNotification, windowNumberOffset, initData);
        }
    }
}
