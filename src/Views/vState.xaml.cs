/*
 * A modal page whose labels sit inside expanders. Tapping a label whose tap recognizer carries a
 * LOCATION copies its details into a vmPanic and opens vPanic modally. Every tap also toggles the
 * enclosing expander.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MivaRio.Models;
using MivaRio.ViewModels;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vState : ContentPage
    {
        public vState()
        {
            InitializeComponent();

            // labelBack exists only after InitializeComponent has loaded the XAML.
            labelBack.Text = App.Translate("Kembali");
        }


        /// <summary>
        /// The expander toggle runs on every tap, after any modal push returns. It assumes the
        /// label sits exactly three parents below an Expander.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {

            // Throws if the sender is not a Label or its first recognizer is not a
            // TapGestureRecognizer.
            var tapGestureRecognizerLoc = (TapGestureRecognizer)(sender as Label).GestureRecognizers[0];
            if (tapGestureRecognizerLoc.CommandParameter != null)
            {
                var Itm = tapGestureRecognizerLoc.CommandParameter;
                // An exact type match, so subclasses of LOCATION open nothing.
                if (Itm.GetType() == typeof(LOCATION))
                {
                    var dtLoc = (LOCATION)Itm;

                    // GPS joins the coordinates, so latitude 3.1 and longitude 101.6 give "3.1,
                    // 101.6".
                    var vmLoc = new vmPanic()
                    {
                        TITLE = dtLoc.TITLE,
                        ADDRESS = dtLoc.ADDRESS,
                        CONTACT_NO = dtLoc.CONTACT_NO,
                        EMAIL = dtLoc.EMAIL,
                        FAX_NO = dtLoc.FAX_NO,
                        LATITUDE = dtLoc.LATITUDE,
                        LONGITUDE = dtLoc.LONGITUDE,
                        GPS = dtLoc.LATITUDE.ToString() + ", " + dtLoc.LONGITUDE.ToString()
                    };

                    var vLoc = new vPanic()
                    {
                        BindingContext = vmLoc
                    };
                    // The map is set before the push, so the page shows it when it opens.
                    vLoc.SetMap(vmLoc); 

                    await Navigation.PushModalAsync(vLoc);
                }

            }
            (((sender as Label).Parent).Parent.Parent as Xamarin.CommunityToolkit.UI.Views.Expander).IsExpanded = !(((sender as Label).Parent).Parent.Parent as Xamarin.CommunityToolkit.UI.Views.Expander).IsExpanded;

        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // Assumes this page was itself pushed modally.
            await Navigation.PopModalAsync();
        }
    }
}
