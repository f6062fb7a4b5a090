using System.Collections.Generic;
using System.Text;
using Client.ProgramSettings;
using GarsaVik.Client.Localization;
using Xunit;

namespace Tests.ClientLoader
{
    /// <summary>The command line that the terminal starts a copy with, read back as Main reads its arguments.</summary>
    public class CopyCommandLineTests
    {
        [Fact]
        public void ACopysCommandLineSetsTheCopyUpWithTheTerminalsCredentials()
        {
            var settings = MultiWindowSettings.Current;
            try
            {
                // The main terminal logged on; its view model writes the copy's command line.
                settings.Credentials = new[] { "trader", "pa ss\"\\" };
                var commandLine = settings.GetCommandLineParameters(AppColor.Green, "N/A", "3f2504e0", true, false, 2, "101");
                settings.Credentials = null;

                // Main: the copy marker, then args[1..8] and the optional args[9].
                var args = SplitAsWindows(commandLine);
                Assert.Equal(MultiWindowSettings.CopyArgument, args[0]);
                MultiWindowSettings.ReadCommandLineParameters(args[1], args[2], args[3], args[4], args[5], args[6], args[7], args[8],
                    args.Length > 9 ? args[9] : string.Empty);

                Assert.True(settings.IsCopy);
                Assert.Equal(AppColor.Green, settings.Color);
                Assert.Equal("N/A", settings.AccountId);
                Assert.Equal("3f2504e0", settings.WindowId);
                Assert.True(settings.UseDefaultLayout);
                Assert.False(settings.HasOwnLayout);
                Assert.Equal(2, settings.Number);
                Assert.Equal(new[] { "trader", "pa ss\"\\" }, settings.Credentials);
                Assert.Equal("101", settings.EnabledTabs);
            }
            finally
            {
                settings.IsCopy = false;
                settings.WindowId = null;
                settings.Credentials = null;
            }
        }

        /// <summary>The arguments that Windows gives a process started with this command line.</summary>
        private static string[] SplitAsWindows(string commandLine)
        {
            var args = new List<string>();
            var current = new StringBuilder();
            bool inQuotes = false, inArgument = false;
            for (var i = 0; i < commandLine.Length; i++)
            {
                var c = commandLine[i];
                if (c == '\\')
                {
                    var backslashes = 0;
                    for (; i < commandLine.Length && commandLine[i] == '\\'; i++)
                        backslashes++;
                    var quoteFollows = i < commandLine.Length && commandLine[i] == '"';
                    current.Append('\\', quoteFollows ? backslashes / 2 : backslashes);
                    if (quoteFollows && backslashes % 2 == 1)
                        current.Append('"');
                    else if (quoteFollows)
                        inQuotes = !inQuotes;
                    else
                        i--;
                    inArgument = true;
                }
                else if (c == '"')
                {
                    inQuotes = !inQuotes;
                    inArgument = true;
                }
                else if (c == ' ' && !inQuotes)
                {
                    if (inArgument)
                        args.Add(current.ToString());
                    current.Clear();
                    inArgument = false;
                }
                else
                {
                    current.Append(c);
                    inArgument = true;
                }
            }

            if (inArgument)
                args.Add(current.ToString());
            return args.ToArray();
        }
    }
}
