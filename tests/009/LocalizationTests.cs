using System;
using System.Reflection;
using GarsaVik.Client.Localization;
using Xunit;

namespace Tests.Localization
{
    public class LocalizationTests
    {
        [Fact]
        public void EnumValueGivesItsLocalizedText()
        {
            FieldInfo field = typeof(AppColor).GetField(nameof(AppColor.Blue));
            var attribute = (LocalizableDescriptionAttribute)field.GetCustomAttribute(typeof(LocalizableDescriptionAttribute));

            Assert.Equal("Синий", attribute.Description);
            Assert.Equal("Синий", attribute.FullDescription);
        }

        [Fact]
        public void UnknownKeyIsRefusedWhenTheAttributeIsMade()
        {
            Assert.Throws<ArgumentException>(() => new LocalizableDescriptionAttribute("NoSuchKey", typeof(GarsaVik.Client.Localization.ResourcesLocalization.Resources)));
        }
    }
}
