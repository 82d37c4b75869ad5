/*
 * Shows a modal web view page that callers point at an address via SetLink and that closes itself
 * when its button is tapped.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.DeviceInfo;


namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vBrowser : ContentPage
    {
        public void SetLink(string Link)
        {
            // The Uri constructor throws on a null or relative link, so callers must pass an
            // absolute address.
            wvBrowser.Source = new Uri(Link);
        }

        public vBrowser()
        {
            InitializeComponent();
                       
        }

        async private void Button_Clicked(object sender, EventArgs e)
        {
            // Popping only works if this page was shown modally.
            await Navigation.PopModalAsync();
        }
    }
}
