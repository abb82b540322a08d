using System;
using System.IO;
using System.Windows;
using Xunit;

namespace PanelBarEditMode.Tests
{
    public class MainPageTests
    {
        private static string[] Pages(string commands)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new StringReader(commands));
            Plugin.Main();
            return output.ToString().Split("\n\n");
        }

        [Fact]
        public void StartShowsTwoPanelsTheFirstExpandedAndAnEmptyLog()
        {
            var page = Pages("")[0];
            Assert.Contains("3 RadPanelBarItem IsExpanded=True", page);
            Assert.Contains("10 RadPanelBarItem IsExpanded=False", page);
            Assert.EndsWith("17 TextBox Name=outputBox IsEnabled=True", page);
        }
    }
}
