using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using GarsaVik.Client.ViewModel.Testing.ToolBar;
using Xunit;

namespace Tests.Components
{
    /// <summary>
    /// The tester's toolbar: its speed control, read from the view's markup (WPF does not load here)
    /// and resolved against the view model the view takes.
    /// </summary>
    public class TestingStrategyToolBarViewTests
    {
        private static XElement SpeedControl()
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "GarsaVik.sln")))
                folder = folder.Parent;
            var view = XDocument.Load(Path.Combine(folder.FullName, "Client.Components/src/GarsaVik/Client/View/Testing/ToolBar/TestingStrategyToolBarView.xaml"));
            return view.Descendants().Single(e => ((string)e.Attribute("Value") ?? "").Contains("TestingSpeed"));
        }

        [Fact]
        public void TheSpeedControlSetsTheContextsSpeedOverTheControllersRange()
        {
            var control = SpeedControl();

            // The binding's path goes from the view model through its testing context to a speed it can set.
            var binding = Regex.Match((string)control.Attribute("Value"), @"^\{Binding ([\w.]+), Mode=TwoWay\}$");
            Assert.True(binding.Success);
            var type = typeof(TestingStrategyToolBarViewModel);
            PropertyInfo property = null;
            foreach (var name in binding.Groups[1].Value.Split('.'))
            {
                property = type.GetProperty(name);
                Assert.NotNull(property);
                Assert.True(property.GetMethod.IsPublic);
                type = property.PropertyType;
            }
            Assert.Equal("TestingSpeed", property.Name);
            Assert.Equal(typeof(int), property.PropertyType);
            Assert.True(property.SetMethod.IsPublic);

            // The controller takes a speed of at least 1 and pauses none at 1024.
            Assert.Equal(1, double.Parse((string)control.Attribute("Minimum")));
            Assert.Equal(1024, double.Parse((string)control.Attribute("Maximum")));
        }
    }
}
