/*
 * Builds a page that binds by property name to its context. The title comes from Title, the list
 * from progress, and the back button's text from labelClose. Each list item becomes a grid of four
 * rows, and each row pairs one of the item's captions with a value.
 */
using Xamarin.Forms;

namespace MivaRio.Views
{
    /// <summary>
    /// The actions taken on a case, newest as the service lists them; its binding context is a
    /// vmProgress.
    /// </summary>
    public class vProgress : ContentPage
    {
        public vProgress()
        {
            this.SetBinding(Page.TitleProperty, new Binding("Title"));

            // Uneven rows let each item's grid take the height its labels need, and selection is
            // turned off.
            var list = new ListView { HasUnevenRows = true, SelectionMode = ListViewSelectionMode.None };
            list.SetBinding(ListView.ItemsSourceProperty, new Binding("progress"));
            list.ItemTemplate = new DataTemplate(() =>
            {
                // The auto first column is as wide as the widest caption; the second column takes
                // the rest of the width.
                var grid = new Grid { Padding = 10, ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition() } };
                // Row i of this table becomes grid row i, with the caption property on the left
                // and the value property on the right. For example, row 2 shows label3 beside
                // TindakanC.
                string[,] rows = { { "label1", "FirstActionC" }, { "label2", "RefNo" }, { "label3", "TindakanC" }, { "label4", "Progress" } };
                for (int i = 0; i < rows.GetLength(0); i++)
                {
                    var name = new Label { FontAttributes = FontAttributes.Bold };
                    name.SetBinding(Label.TextProperty, rows[i, 0]);
                    var value = new Label();
                    value.SetBinding(Label.TextProperty, rows[i, 1]);
                    grid.Children.Add(name, 0, i);
                    grid.Children.Add(value, 1, i);
                }
                return new ViewCell { View = grid };
            });

            var btnBack = new Button { BackgroundColor = Color.Red, ImageSource = "leftarrow" };
            btnBack.SetBinding(Button.TextProperty, new Binding("labelClose"));
            // PopAsync takes this page off the ordinary navigation stack, so the page has to be
            // pushed there, not shown modally.
            btnBack.Clicked += async (sender, e) => await Navigation.PopAsync();

            Content = new StackLayout { Children = { list, btnBack } };
        }
    }
}
