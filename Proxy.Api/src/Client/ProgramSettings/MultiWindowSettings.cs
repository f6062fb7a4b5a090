using System;
using System.Globalization;
using System.Linq;
using System.Text;
using GarsaVik.Client.Localization;

namespace Client.ProgramSettings
{
    /// <summary>
    /// Settings of this terminal window among the copies the terminal starts. 010's application
    /// hands them out as its CopyInfo.
    /// </summary>
    public sealed class MultiWindowSettings
    {
        public static MultiWindowSettings Current { get; } = new MultiWindowSettings();

        /// <summary>
        /// The first argument of a copy's command line; Main reads the arguments after it into
        /// <see cref="ReadCommandLineParameters"/>.
        /// </summary>
        public static string CopyArgument { get; } = "-copy";

        /// <summary>
        /// True in a window started as a copy of the main terminal.
        /// </summary>
        public bool IsCopy { get; set; }

        /// <summary>
        /// Id of this copy's window (the -window value); 002 MultiWindowPipeConnection names its pipes with it.
        /// </summary>
        public string WindowId { get; set; }

        public static MultiWindowSettings Instance => Current;

        public AppColor WindowColor { get; set; }

        /// <summary>
        /// The colour under the name that 010's main window reads.
        /// </summary>
        public AppColor Color => WindowColor;

        /// <summary>
        /// Number of copies the server allows this user to run.
        /// </summary>
        public int ServerMultiWindowUriCount { get; set; }

        /// <summary>
        /// The copy's number, in its taskbar text and in the name of its own layout file.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// The number of the account the copy was started for.
        /// </summary>
        public string AccountId { get; set; }

        /// <summary>
        /// The tabs chosen in the copy dialog, a '1' or '0' for each; the copy saves them in its layout.
        /// </summary>
        public string EnabledTabs { get; set; }

        /// <summary>
        /// Login and password that this terminal logged on with; a copy logs on with them by itself.
        /// </summary>
        public string[] Credentials { get; set; }

        /// <summary>
        /// The copy starts from the default layout rather than the main window's.
        /// </summary>
        public bool UseDefaultLayout { get; set; }

        /// <summary>
        /// The copy was saved before and loads its own numbered layout.
        /// </summary>
        public bool HasOwnLayout { get; set; }

        /// <summary>
        /// The command line a copy of the terminal is started with: <see cref="CopyArgument"/>, then
        /// the values in the order of <see cref="ReadCommandLineParameters"/>, each quoted so that it
        /// comes back as one argument.
        /// </summary>
        public string GetCommandLineParameters(AppColor windowColor, string accountId, string windowId,
            bool useDefaultLayout, bool hasOwnLayout, int number, string enabledTabs)
        {
            var values = new[] { windowColor.ToString(), accountId, windowId, useDefaultLayout.ToString(), hasOwnLayout.ToString(),
                number.ToString(CultureInfo.InvariantCulture), Credentials[0], Credentials[1], enabledTabs };
            return string.Join(" ", new[] { CopyArgument }.Concat(values.Select(Quote)));
        }

        /// <summary>
        /// Sets this process up as the copy that <see cref="GetCommandLineParameters"/> describes.
        /// </summary>
        public static void ReadCommandLineParameters(string windowColor, string accountId, string windowId,
            string useDefaultLayout, string hasOwnLayout, string number, string userName, string password, string enabledTabs)
        {
            Current.IsCopy = true;
            Current.WindowColor = (AppColor)Enum.Parse(typeof(AppColor), windowColor);
            Current.AccountId = accountId;
            Current.WindowId = windowId;
            Current.UseDefaultLayout = bool.Parse(useDefaultLayout);
            Current.HasOwnLayout = bool.Parse(hasOwnLayout);
            Current.Number = int.Parse(number, CultureInfo.InvariantCulture);
            Current.Credentials = new[] { userName, password };
            Current.EnabledTabs = enabledTabs;
        }

        /// <summary>
        /// The value in quotes, written by the rules by which Windows splits a command line into
        /// arguments: a quote is escaped, and backslashes are doubled before a quote.
        /// </summary>
        private static string Quote(string value)
        {
            var quoted = new StringBuilder("\"");
            var backslashes = 0;
            foreach (var c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes).Append(c);
                backslashes = 0;
            }

            return quoted.Append('\\', backslashes * 2).Append('"').ToString();
        }
    }
}
