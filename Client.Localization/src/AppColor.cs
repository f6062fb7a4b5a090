/*
 * Declares the selectable colours, each linked by LocalizableDescription to a key in the generated
 * Resources class, so its display name is read from the resource file.
 */
namespace GarsaVik.Client.Localization
{
    public enum AppColor
    {
        /// <summary>
        /// Синий
        /// </summary>
        [LocalizableDescription("AppColor_Blue",
                                typeof(ResourcesLocalization.Resources))]
        Blue = 1,

        /// <summary>
        /// Оранжевый
        /// </summary>
        [LocalizableDescription("AppColor_Orange",
                                typeof(ResourcesLocalization.Resources))]
        Orange = 2,

        /// <summary>
        /// Пурпурный
        /// </summary>
        [LocalizableDescription("AppColor_Purple",
                                typeof(ResourcesLocalization.Resources))]
        Purple = 4,

        /// <summary>
        /// Зелёный
        /// </summary>
        [LocalizableDescription("AppColor_Green",
                                typeof(ResourcesLocalization.Resources))]
        Green = 8,

        /// <summary>
        /// Violet takes Purple's value 4, so the two compare equal. Violet has no
        /// LocalizableDescription of its own, so an attribute lookup on the Violet field finds
        /// none.
        /// </summary>
        Violet = Purple,
    };
}
