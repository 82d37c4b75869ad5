// Stand-in for Xamarin.CommunityToolkit's Expander: one child, a layout holding the header and the
// content; the content is visible only while expanded, and a tap on the header expands or collapses it.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty(nameof(Content))]
    public class Expander : Layout<View>
    {
        readonly StackLayout box = new StackLayout { Spacing = 0 };
        View header, content;
        bool isExpanded;

        public Expander() => Children.Add(box);

        public View Header
        {
            get => header;
            set
            {
                if (header != null) box.Children.Remove(header);
                header = value;
                header.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) });
                box.Children.Insert(0, value);
            }
        }

        public View Content
        {
            get => content;
            set { if (content != null) box.Children.Remove(content); content = value; value.IsVisible = isExpanded; box.Children.Add(value); }
        }

        public bool IsExpanded
        {
            get => isExpanded;
            set { isExpanded = value; if (content != null) content.IsVisible = value; }
        }

        protected override void LayoutChildren(double x, double y, double width, double height) =>
            LayoutChildIntoBoundingRegion(box, new Rectangle(x, y, width, height));
    }
}
