// Stands in for the panel-bar library.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadPanelBar : Control
    {
        /// <summary>
        /// Items here is simply Children; the library's Items is its own ItemCollection.
        /// </summary>
        public List<UIElement> Items => Children;
    }

    public class RadPanelBarItem : Control
    {
        private UIElement header;

        public bool IsExpanded { get; set; }

        public UIElement Header
        {
            get => header;
            set => Add(header = value);
        }

        public override void OnClick() => IsExpanded = !IsExpanded;
    }

    public static class Extensions
    {
        public static T ParentOfType<T>(this UIElement element) where T : UIElement => element.Parent as T ?? element.Parent?.ParentOfType<T>();

        public static List<T> ChildrenOfType<T>(this UIElement element) => element.Descendants().OfType<T>().ToList();
    }
}
