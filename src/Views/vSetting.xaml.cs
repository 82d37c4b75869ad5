/*
 * A settings page where a language is picked with radio buttons. Checking one saves that language
 * for the current user, shows a notice, clears the session and replaces the main page with the
 * login page. Each later appearance rebuilds the binding context with a new vmSetting.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MivaRio.ViewModels;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vSetting : ContentPage
    {
        /// <summary>
        /// Stays false until the page first disappears, so the binding context is not replaced on
        /// the first appearance.
        /// </summary>
        private bool IsDisappear { get; set; }
        bool IsSet;
        protected override void OnAppearing()
        {
            if (IsDisappear)
            {
                this.BindingContext = new vmSetting();
            }

            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            IsDisappear = true;
            base.OnDisappearing();
        }
        public vSetting()
        {
            InitializeComponent();
            // IsSet is false while InitializeComponent runs, so any CheckedChanged events raised
            // during setup are ignored.
            this.IsSet = true;
            btnBack.Text = App.Translate("Kembali");
        }

        private async void RadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (IsSet==true)
            {
                var radio = (RadioButton)sender;
                // Changing the selection raises the event for the unchecked button too; only the
                // newly checked one acts.
                if (radio.IsChecked)
                {
                    var _set = AppGlobals.GLOBAL_INFO_GET(App.USER_INFO.USER_NAME);
                    if (_set != null)
                    {
                        _set.LANGUAGE_CHOSE = radio.Value.ToString();
                        _set.IS_STAY_ONLINE = 0;
                        AppGlobals.GLOBAL_INFO_SAVE(_set);
                        App.Language = _set.LANGUAGE_CHOSE;
                        if (_set.LANGUAGE_CHOSE == "TM")
                        {
                            await DisplayAlert(App.App_Name, App.Translate("Default languange changed to ") + "தமிழ். " + Environment.NewLine + App.Translate("Sila log masuk semula."), "Ok");
                        }
                        else if (_set.LANGUAGE_CHOSE == "CH")
                        {
                            await DisplayAlert(App.App_Name, App.Translate("Default languange changed to ") + "中文. " + Environment.NewLine + App.Translate("Sila log masuk semula."), "Ok");

                        }
                        else
                        {
                            await DisplayAlert(App.App_Name, App.Translate("Default languange changed to ") + (_set.LANGUAGE_CHOSE == "BM" ? "Bahasa Malaysia" : "English") + ". " + Environment.NewLine + App.Translate("Sila log masuk semula."), "Ok");

                        }
                        // Runs only after the alert is dismissed, then drops the session so the
                        // user must log in again.
                        App.USER_INFO = null;
                        App.GLOBAL_INFO = null;
                        var _lastLogin = AppGlobals.GLOBAL_INFO_GET_LAST_LOGIN();
                        // The language falls back to the last-login record's choice when one
                        // exists; otherwise the new choice stays.
                        if (_lastLogin != null)
                        {
                            App.Language = _lastLogin.LANGUAGE_CHOSE;
                        }
                        App.MainMenu = new vmMain();
                        Application.Current.MainPage = new vLogin();

                    }

                }
            }
        }

        private void btnBack_Clicked(object sender, EventArgs e)
        {
            // Goes to the first item of the Shell's first item.
            Shell.Current.CurrentItem = Shell.Current.Items[0].Items[0];
        }
    }
}
