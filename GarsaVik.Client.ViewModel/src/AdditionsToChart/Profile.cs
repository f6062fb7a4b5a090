using GarsaVik.Client.Localization;
using GarsaVik.Client.ViewModel.ResourcesLocalization;

namespace GarsaVik.Client.ViewModel.AdditionsToChart
{
    /// <summary>
    /// Eight profiles, each shown by its own localized resource key.
    /// </summary>
    public enum Profile
    {
        /// <summary>
        /// The resource keys follow the member names, so a new member needs a matching key added to
        /// Resources.
        /// </summary>
        [LocalizableDescription("Enum_Profile_P1", typeof (Resources))]
        P1,
        [LocalizableDescription("Enum_Profile_P2", typeof(Resources))]
        P2,
        [LocalizableDescription("Enum_Profile_P3", typeof(Resources))]
        P3,
        [LocalizableDescription("Enum_Profile_P4", typeof(Resources))]
        P4,
        [LocalizableDescription("Enum_Profile_P5", typeof(Resources))]
        P5,
        [LocalizableDescription("Enum_Profile_P6", typeof(Resources))]
        P6,
        [LocalizableDescription("Enum_Profile_P7", typeof(Resources))]
        P7,
        [LocalizableDescription("Enum_Profile_P8", typeof(Resources))]
        P8,

        // The layouts of the chart profiles under the names the profile view state uses, in the
        // order of its switch (two to six panels); the ready-made layouts take the one with as many
        // panels as they have charts.
        LeftTop = P1, LeftDouble = P2, LeftTopHorizontalDouble = P3, Left4 = P4, LeftDoubleHorizontalDouble = P5,
        Left2Horizontal = P6, LeftTopHorizontalTripleTop = P7, LeftRight = P8,
        OnlyVolumes = LeftTopHorizontalDouble, AllGraphics = LeftRight
    }
}
