/*
 * Code-behind for a menu page whose labels either open another page or log the user out. Both
 * handlers read the CommandParameter of the first gesture recognizer on the tapped Label, check
 * its exact runtime type and its LINK, switch on LINK to push a modal page, and then toggle the
 * Expander three parents above the label. MENU items handle the about page and logout. SUBMENU
 * items open a panic contact page, a state listing, or a browser for any other link.
 */
using System;
using MivaRio.Models;
using MivaRio.ViewModels;
using MivaRio.Views;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vMenu : ContentPage
    {
        public vMenu()
        {

            InitializeComponent();
        }
        /// <summary>
        /// Handles MENU labels. Whatever the LINK is, the method ends by toggling the Expander, and
        /// that happens only after any awaited modal push has finished.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The sender must be a Label whose first recognizer is a TapGestureRecognizer, or the
            // casts and index throw.
            TapGestureRecognizer lo_tap = (TapGestureRecognizer)((Label)sender).GestureRecognizers[0];
            if (lo_tap.CommandParameter != null)
            {
                object ls_object = lo_tap.CommandParameter;
                // The GetType() equality accepts exactly MENU, not a subclass. A null or empty
                // LINK skips navigation, but the expander still toggles.
                if (ls_object.GetType() == typeof(MENU) && (!String.IsNullOrEmpty(((MENU)ls_object).LINK)))
                {
                    MENU lo_menu = (MENU)ls_object;

                    switch (lo_menu.LINK)
                    {
                        case "ABOUTUS":
                            vAboutUs lo_vAboutUsPage = new vAboutUs();
                            await Navigation.PushModalAsync(lo_vAboutUsPage);
                            break;
                        case "LOGOUT":
                            // Confirm is not awaited, so the handler moves straight on to the
                            // expander toggle, and the choice arrives later in OnAction.
                            UserDialogs.Instance.Confirm(new ConfirmConfig()
                            {
                                Message = App.Translate("Pastikan anda log keluar?"),
                                OkText = App.Translate("Tidak"),
                                CancelText = App.Translate("Ya"),
                                Title = App.Translate("Log Keluar"),
                                OnAction = (confirmed) =>
                                {
                                    // Logout runs only when confirmed is false, which is the
                                    // button given CancelText.
                                    if (!confirmed)
                                    {
                                        // The stored record is keyed by the current user name, so
                                        // it must be read and saved before App.USER_INFO is set to
                                        // null below.
                                        MivaRio.GlobalDatabase.GLOBAL_INFO lo_get_info = AppGlobals.GLOBAL_INFO_GET(App.USER_INFO.USER_NAME);
                                        lo_get_info.IS_STAY_ONLINE = 0;
                                        AppGlobals.GLOBAL_INFO_SAVE(lo_get_info);
                                        App.USER_INFO = null;
                                        App.GLOBAL_INFO = null;
                                        // If a last-login record exists, its language is applied
                                        // before the new login page is constructed.
                                        MivaRio.GlobalDatabase.GLOBAL_INFO lo_get_last_login = AppGlobals.GLOBAL_INFO_GET_LAST_LOGIN();
                                        if (lo_get_last_login != null)
                                        {
                                            App.Language = lo_get_last_login.LANGUAGE_CHOSE;
                                        }
                                        // Replacing MainPage drops the current page and its
                                        // navigation stack, including the menu page itself.
                                        Application.Current.MainPage = new vLogin();
                                    }

                                }
                            });
                            break;
                    }
                }
            }
            ((Expander)((View)sender).Parent.Parent.Parent).IsExpanded = !((Expander)((View)sender).Parent.Parent.Parent).IsExpanded;
        }
        private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            TapGestureRecognizer lo_tap = (TapGestureRecognizer)((Label)sender).GestureRecognizers[0];
            if (lo_tap.CommandParameter != null)
            {
                object ls_object = lo_tap.CommandParameter;
                // This applies the same exact-type and non-empty LINK checks as the MENU handler,
                // but for SUBMENU.
                if (ls_object.GetType() == typeof(SUBMENU) && (!String.IsNullOrEmpty(((SUBMENU)ls_object).LINK)))
                {
                    SUBMENU lo_menu = (SUBMENU)ls_object;
                    
                    switch (lo_menu.LINK)
                    {
                        case "BA":
                            // Looks up one contingent record by a fixed key. If none is found, the
                            // panic page receives an empty vmPanic.
                            MivaRio.GlobalDatabase.GL_CONTINGENT lo_contigent =
                                AppGlobals.GL_CONTINGENT_GET("30");
                            vmPanic lo_vmPanic = new vmPanic();
                            if (lo_contigent != null)
                            {
                                // Each ToString() call throws if that field of the record is null.
                                lo_vmPanic.TITLE = lo_contigent.CONTINGENT_NAME.ToString();
                                lo_vmPanic.ADDRESS = lo_contigent.ADDRESS.ToString();
                                lo_vmPanic.CONTACT_NO = lo_contigent.CONTACT_NO.ToString();
                                lo_vmPanic.FAX_NO = lo_contigent.FAX_NO.ToString();
                                lo_vmPanic.EMAIL = lo_contigent.EMAIL.ToString();
                                lo_vmPanic.LATITUDE = lo_contigent.LATITUDE.ToString();
                                lo_vmPanic.LONGITUDE = lo_contigent.LONGITUDE.ToString();
                                // GPS joins the two coordinates with a comma and a space, so
                                // latitude "3.1" and longitude "101.6" give "3.1, 101.6".
                                lo_vmPanic.GPS = lo_vmPanic.LATITUDE.ToString() + ", " + lo_vmPanic.LONGITUDE.ToString();
                            }
                            vPanic lo_vPanic = new vPanic() { BindingContext = lo_vmPanic };
                            // SetMap receives the same view model used as the binding context, and
                            // it is called before the page is pushed.
                            lo_vPanic.SetMap(lo_vmPanic);
                            await Navigation.PushModalAsync(lo_vPanic);
                            break;
                        case "IPK":
                            // The IPK, IPD and BALAI cases differ only in the link code passed to
                            // vmState.
                            vState lo_vState = new vState() { BindingContext = new vmState(lo_menu.LINK) };
                            await Navigation.PushModalAsync(lo_vState);
                            break;
                        case "IPD":
                            vState lo_vStateIPD = new vState() { BindingContext = new vmState(lo_menu.LINK) };
                            await Navigation.PushModalAsync(lo_vStateIPD);
                            break;
                        case "BALAI":
                            vState lo_vStatebAKER = new vState() { BindingContext = new vmState(lo_menu.LINK) };
                            await Navigation.PushModalAsync(lo_vStatebAKER);
                            break;
                        default:
                            // Any other non-empty LINK is handed to vBrowser through SetLink
                            // before the push.
                            vBrowser lo_vBrowser = new vBrowser();
                            lo_vBrowser.SetLink(lo_menu.LINK);
                            await Navigation.PushModalAsync(lo_vBrowser);
                            break;
                    }
                }
            }
            ((Expander)((View)sender).Parent.Parent.Parent).IsExpanded = !((Expander)((View)sender).Parent.Parent.Parent).IsExpanded;
        }
    }
}
