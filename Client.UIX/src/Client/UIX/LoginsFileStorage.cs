using System;
using System.Collections.Generic;
using System.IO;
using Client.ProgramSettings;

namespace Client.UIX
{
    /// <summary>
    /// The logins the login window offers, one a line in a file of the terminal's folder under
    /// the user's application data, oldest first.
    /// </summary>
    internal sealed class LoginsFileStorage
    {
        private readonly string path;

        public LoginsFileStorage(IProgramSettings programSettings)
        {
            path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), programSettings.HomeFolderName, "Logins.txt");
        }

        public IEnumerable<string> ReadLogins()
        {
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        public void SaveLogins(List<string> logins)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, logins);
        }
    }
}
