using System;
using System.Reflection;
using GarsaVik.Client.Localization;
using Xunit;

namespace Tests.Localization
{
    public class LocalizationTests
    {
        [Fact]
        public void UnknownKeyIsRefusedWhenTheAttributeIsMade()
        {
            Assert.Throws<ArgumentException>(() => new LocalizableDescriptionAttribute("NoSuchKey", typeof(GarsaVik.Client.Localization.ResourcesLocalization.Resources)));
        }
    }
}
