// Stands in for the Silverlight runtime and its browser plug-in (Plugin).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    public class UIElement
    {
        public string Name { get; set; }
        public UIElement Parent;
        public List<UIElement> Children { get; } = new();

        public void Add(UIElement child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        public IEnumerable<UIElement> Descendants() => Children.SelectMany(child => child.Descendants().Prepend(child));
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource;
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject;
        public bool Handled;
    }

    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public UIElement RootVisual;

        protected void InitializeComponent() => Plugin.Load(this);

        public void RaiseStartup() => Startup?.Invoke(this, new StartupEventArgs());

        public void RaiseExit() => Exit?.Invoke(this, EventArgs.Empty);

        public bool RaiseUnhandledException(Exception exception)
        {
            var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new();
        public Dispatcher Dispatcher { get; } = new();
    }

    public class Dispatcher
    {
        private readonly Queue<Action> queue = new();

        /// <summary>
        /// The action is only queued and runs when Run is called, as Command does after each
        /// command, unlike Silverlight, where the dispatcher runs queued work on the UI thread by
        /// itself.
        /// </summary>
        public void BeginInvoke(Action action) => queue.Enqueue(action);

        public void Run()
        {
            while (queue.Count > 0) queue.Dequeue()();
        }
    }

    public static class Plugin
    {
        public static void Main()
        {
            var app = new PanelBarEditMode.App();
            app.RaiseStartup();
            Print(app.RootVisual);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Command(app, line);
                Print(app.RootVisual);
            }
            app.RaiseExit();
        }

        private static void Command(Application app, string line)
        {
            var words = line.Split(' ', 3);
            var element = app.RootVisual.Descendants().Prepend(app.RootVisual).ElementAt(int.Parse(words[1]));
            for (var parent = element; parent != null; parent = parent.Parent)
            {
                if (parent is Control { IsEnabled: false }) return;
            }
            try
            {
                if (words[0] == "type") ((TextBox)element).Text = words[2];
                else (element as Control)?.OnClick();
            }
            catch (Exception exception)
            {
                if (!app.RaiseUnhandledException(exception)) throw;
            }
            Deployment.Current.Dispatcher.Run();
        }

        private static void Print(UIElement root)
        {
            var number = 0;
            foreach (var element in root.Descendants().Prepend(root))
            {
                var line = number++ + " " + element.GetType().Name;
                foreach (var name in new[] { "Name", "Text", "Content", "IsExpanded", "IsEnabled" })
                {
                    var value = element.GetType().GetProperty(name)?.GetValue(element);
                    if (value != null) line += " " + name + "=" + value.ToString().Replace("\n", @"\n");
                }
                Console.WriteLine(line);
            }
            Console.WriteLine();
        }

        internal static void Load(object component) => Fill(component, XElement.Load(component.GetType().Assembly.GetManifestResourceStream(component.GetType().FullName + ".xaml")), component);

        private static void Fill(object target, XElement element, object component)
        {
            foreach (var attribute in element.Attributes())
            {
                var name = attribute.Name.LocalName;
                var handler = target.GetType().GetEvent(name);
                var property = target.GetType().GetProperty(name);
                if (handler != null) handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                else property?.SetValue(target, Convert.ChangeType(attribute.Value, property.PropertyType));
                if (name == "Name") component.GetType().GetField(attribute.Value, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, target);
            }
            foreach (var child in element.Elements())
            {
                var names = child.Name.LocalName.Split('.');
                var node = names.Length == 2 ? child.Elements().Single() : child;
                var created = (UIElement)Activator.CreateInstance(typeof(Plugin).Assembly.GetTypes().First(t => t.Name == node.Name.LocalName));
                Fill(created, node, component);
                if (names.Length == 2) target.GetType().GetProperty(names[1]).SetValue(target, created);
                else ((UIElement)target).Add(created);
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class Control : UIElement
    {
        /// <summary>
        /// IsEnabled here is a plain property that a parent's value does not change; Command's
        /// parent walk is what blocks input under a disabled control, unlike Silverlight, where a
        /// disabled parent also disables its child controls.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        public virtual void OnClick()
        {
        }
    }

    public class UserControl : Control
    {
        protected void InitializeComponent() => Plugin.Load(this);
    }

    public class StackPanel : UIElement
    {
    }

    public class TextBlock : UIElement
    {
        public string Text { get; set; }
    }

    public class TextBox : Control
    {
        /// <summary>
        /// Text starts as null here, so Print omits it until set, unlike the Silverlight TextBox,
        /// whose Text starts as an empty string.
        /// </summary>
        public string Text { get; set; }
    }

    public class Button : Control
    {
        public object Content { get; set; }
        public event EventHandler<RoutedEventArgs> Click;

        public override void OnClick() => Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static class Window
        {
            /// <summary>
            /// The script is written to standard error instead of being run in a browser page, so
            /// tests read it from there.
            /// </summary>
            public static void Eval(string code) => Console.Error.WriteLine(code);
        }
    }
}

namespace System.Windows.Ink
{
}

namespace System.Windows.Media.Animation
{
}
