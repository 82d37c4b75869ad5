// Stand-in for Rg.Plugins.Popup: keeps the popup stack and shows each popup as the platform shows pages;
// the user answers it by tapping the button whose text they give (StandIn.User), by default the first.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using StandIn;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack => stack.ToList();

        public Task PushAsync(PopupPage page)
        {
            stack.Add(page);
            page.Parent = Application.Current;
            page.IsPlatformEnabled = true;
            page.SendAppearing();
            var buttons = FormsPlatform.Descendants(page).OfType<Button>().ToList();
            var answer = User.Choose("popup", page.Title, string.Join(" ", FormsPlatform.Descendants(page).OfType<Label>().Select(l => l.Text)),
                buttons.Select(b => b.Text).FirstOrDefault(), buttons.Select(b => b.Text).ToArray());
            FormsPlatform.Current.Later(() => buttons.FirstOrDefault(b => b.Text == answer)?.SendClicked());
            return Task.CompletedTask;
        }

        public Task PopAsync()
        {
            // With no popup open this does nothing, unlike Rg.Plugins.Popup, which throws.
            var page = stack.LastOrDefault();
            if (page != null)
            {
                stack.Remove(page);
                page.SendDisappearing();
            }
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page) => PopupNavigation.Instance.PushAsync(page);
        public static Task PopPopupAsync(this INavigation navigation) => PopupNavigation.Instance.PopAsync();
    }
}
