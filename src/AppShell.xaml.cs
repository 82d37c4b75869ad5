/*
 * Shell whose tab bar titles are set in code from fixed strings passed through App.Translate. The
 * constructor builds the XAML tree and then relabels the tabs by position; calling changeLabel
 * again reapplies the titles.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using MivaRio.Views;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace MivaRio
{
    public partial class AppShell : Shell
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        public void changeLabel()
        {
            // Positions 0 to 6 must match the XAML tab order, and fewer than seven tabs throws an
            // ArgumentOutOfRangeException.
            this.mytabbar.Items[0].Title = App.Translate("Laman Utama");
            this.mytabbar.Items[1].Title = App.Translate("Inbox");
            this.mytabbar.Items[2].Title = App.Translate("Aduan");
            this.mytabbar.Items[3].Title = App.Translate("Balik Kampung");
            this.mytabbar.Items[4].Title = App.Translate("Profil Ahli");
            this.mytabbar.Items[5].Title = App.Translate("Konfigurasi");
            this.mytabbar.Items[6].Title = App.Translate("Menu");
        }

        public AppShell()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates mytabbar.
            changeLabel();
        }
    }
}
