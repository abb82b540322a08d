/*
 * Runs an edit mode for a Telerik panel bar in which the controls' IsEnabled flags hold the state.
 * The Edit, Save and Cancel handlers each climb from the clicked element to its RadPanelBarItem
 * and act only if that item is expanded. Edit enables the item's first TextBox and disables the
 * collapsed items and the clicked button. Save appends the TextBox text to outputBox, then clears
 * and disables the box. Save and Cancel both re-enable every item and the first Button in the
 * item's header. BusinessItem and SubItem are plain data classes.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace PanelBarEditMode
{
    public partial class MainPage : UserControl
    {
        internal RadPanelBar panelBarEdit;
        internal TextBox outputBox;
        
        public MainPage()
        {
            InitializeComponent();
            BindData();
        }

        private void BindData()
        {
            ObservableCollection<BusinessItem> unassignedBusinesses = new ObservableCollection<BusinessItem>();
           
            var item1 = new BusinessItem();
            item1.HeaderName = "Item A";
            item1.Items.Add(new SubItem{ FieldName = "FieldAlpha" });
           
            unassignedBusinesses.Add(item1);
        }

        private void Button_Edit_Click(object sender, RoutedEventArgs e)
        {
            // The expanded check limits editing to the open item, so a click inside a collapsed
            // item changes nothing.
            if (!(e.OriginalSource as UIElement).ParentOfType<RadPanelBarItem>().IsExpanded) return;
            
            ((e.OriginalSource as UIElement).ParentOfType<RadPanelBarItem>().ChildrenOfType<TextBox>())[0].IsEnabled = true;
            
            foreach (var item in panelBarEdit.Items)
            {
                // Only collapsed items are disabled, which leaves the item being edited usable so
                // its Save and Cancel buttons still respond.
                if (!(item as RadPanelBarItem).IsExpanded) (item as RadPanelBarItem).IsEnabled = false;
            }
            
            (sender as Button).IsEnabled = false;
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource as UIElement).ParentOfType<RadPanelBarItem>().IsExpanded) return;

            string editValue = ((e.OriginalSource as UIElement).ParentOfType<RadPanelBarItem>().ChildrenOfType<TextBox>())[0].Text;

            ((e.OriginalSource as UIElement).ParentOfType<RadPanelBarItem>().ChildrenOfType<TextBox>())[0].Text = "";

            ((e.OriginalSource as UIElement).ParentOfType<RadPanelBarItem>().ChildrenOfType<TextBox>())[0].IsEnabled = false;

            // Each saved value becomes its own line, so saving "abc" then "de" gives "abc\nde\n".
            outputBox.Text += editValue + "\n";
            
            (((sender as UIElement).ParentOfType<RadPanelBarItem>().Header as UIElement).ChildrenOfType<Button>())[0].IsEnabled = true;
            
            // Unlike Edit, this re-enables every item whether or not it is expanded, which ends
            // edit mode.
            foreach (var item in panelBarEdit.Items)
            {
                (item as RadPanelBarItem).IsEnabled = true;
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (!(e.OriginalSource as UIElement).ParentOfType<RadPanelBarItem>().IsExpanded) return;
            
            foreach (var item in panelBarEdit.Items)
            {
                (item as RadPanelBarItem).IsEnabled = true;
            }

            (((sender as UIElement).ParentOfType<RadPanelBarItem>().Header as UIElement).ChildrenOfType<Button>())[0].IsEnabled = true;
            
        }
        
        
    }

    public class BusinessItem
    {
        public string HeaderName { get; set; }
        public ObservableCollection<SubItem> Items { get; set; }
        /// <summary>
        /// Items is created here so Add works without a null check, as BindData relies on.
        /// </summary>
        public BusinessItem()
        {
            Items = new ObservableCollection<SubItem>();
        }
    }

    public class SubItem
    {
        public string FieldName { get; set; }
    }

}
