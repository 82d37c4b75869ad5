using System;
using Xamarin.Forms;

namespace MivaRio.Views
{
    /// <summary>
    /// Shows a web page inside the app; the page given in uri is loaded when this page appears, and
    /// the back button closes it.
    /// </summary>
    public class InAppBrowser : ContentPage
    {
        readonly WebView browser = new WebView { VerticalOptions = LayoutOptions.FillAndExpand };

        public Uri uri { get; set; }

        public InAppBrowser()
        {
            var btnBack = new Button { Text = App.Translate("Kembali"), BackgroundColor = Color.Red, ImageSource = "leftarrow" };
            btnBack.Clicked += async (sender, e) => await Navigation.PopModalAsync();
            Content = new StackLayout { Children = { browser, btnBack } };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            browser.Source = new UrlWebViewSource { Url = uri.ToString() };
        }
    }
}
