// Stand-in for ContextMenu's SideContextMenuView (no swipe renderer): shows its row view.
using Xamarin.Forms;

namespace ContextMenu.Views
{
    public class SideContextMenuView : ContentView
    {
        public bool IsAutoCloseEnabled { get; set; }
        public View View { get => Content; set => Content = value; }
    }
}
