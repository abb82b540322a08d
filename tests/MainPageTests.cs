/*
 * Drives the whole app through the Plugin console loop, feeding click and type commands that pick
 * elements by their printed number. Each test compares listings of the element tree: page 0 is the
 * start screen and page n is the state after the nth command. The last test skips the loop and
 * checks that an unhandled exception is marked handled and reported as a script only once the
 * dispatcher queue runs.
 */
using System;
using System.IO;
using System.Windows;
using Xunit;

namespace PanelBarEditMode.Tests
{
    public class MainPageTests
    {
        /// <summary>
        /// Console input and output are redirected for one run; pages split at the empty line Print
        /// writes after each listing.
        /// </summary>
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

        [Fact]
        public void EditThenSaveAppendsEachTextToTheLogAndUnlocksThePanels()
        {
            var pages = Pages("click 13\nclick 6\ntype 7 hello\nclick 8\nclick 6\nclick 8\n");
            Assert.Equal(pages[0], pages[1]);
            Assert.Contains("6 Button Content=Edit IsEnabled=False\n7 TextBox IsEnabled=True", pages[2]);
            Assert.Contains("10 RadPanelBarItem IsExpanded=False IsEnabled=False", pages[2]);
            // An empty Text prints as "Text=", so after saving, the edit box shows Text= and the
            // log gains the typed line.
            Assert.Equal(pages[0].Replace("\n7 TextBox", "\n7 TextBox Text=").Replace("outputBox", "outputBox Text=hello\\n"), pages[4]);
            Assert.EndsWith("outputBox Text=hello\\n\\n IsEnabled=True", pages[6]);
        }

        [Fact]
        public void EditThenCancelUnlocksThePanelsAndKeepsTheText()
        {
            var pages = Pages("click 6\ntype 7 hi\nclick 9\n");
            Assert.Equal(pages[0].Replace("7 TextBox IsEnabled=False", "7 TextBox Text=hi IsEnabled=True"), pages[3]);
        }

        [Fact]
        public void UnhandledErrorIsReportedToThePageOnceTheDispatcherRuns()
        {
            var error = new StringWriter();
            Console.SetError(error);
            // True here means the app's handler set Handled, so Command would not rethrow.
            Assert.True(new App().RaiseUnhandledException(new Exception("bad \"value\"\r\nhere")));
            Deployment.Current.Dispatcher.Run();
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application bad 'value'\\nhere", error.ToString());
        }
    }
}
