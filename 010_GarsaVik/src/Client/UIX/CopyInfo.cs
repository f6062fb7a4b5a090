using GarsaVik.Client.Localization;

namespace Client.UIX
{
    /// <summary>
    /// What a copy of the terminal was started with: its number and colour, the account it logs
    /// on with, the tabs it shows and which layout it loads.
    /// </summary>
    public sealed class CopyInfo
    {
        public bool IsCopy { get; set; }

        public int Number { get; set; }

        public AppColor Color { get; set; }

        public string EnabledTabs { get; set; }

        public string[] Credentials { get; set; }

        public bool UseDefaultLayout { get; set; }

        public bool HasOwnLayout { get; set; }
    }
}
