/*
 * Page that takes a phone number and email, checks connectivity and that both fields are filled,
 * then posts them as JSON to the web service's semak endpoint. A status of exactly "true" shows a
 * success alert. Any other or null status shows a confirm prompt whose cancel button opens the
 * vDaftar page modally. Closing uses the modal stack, so the page expects to be shown modally.
 */
using System;
using MivaRio.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vSemak : ContentPage
    {
        public vSemak()
        {
            InitializeComponent();
        }
        
        
        /// <summary>
        /// Pops the modal stack, which assumes this page was opened with PushModalAsync.
        /// </summary>
        async void Button_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        async void Send_Clicked(object sender, EventArgs e)
        {
            // Connectivity is checked first, so an offline user sees only the connection alert and
            // the fields are not validated.
            if(!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name,App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."),"Ok");
                return;
            }
            
            // Only null or empty text is rejected; a field holding just spaces, such as " ",
            // passes and is sent as typed.
            if(string.IsNullOrEmpty(txtContactNo.Text) || string.IsNullOrEmpty(txtEmail.Text))
            {
                await DisplayAlert(App.App_Name,App.Translate("Sila isikan nombor telefon dan alamat emel anda."),"Ok");
            }
            else
            {
                await SendRequest();
            }
        }

        async System.Threading.Tasks.Task<bool> SendRequest()
        {
            GALVONEXResult galvonexResult = new GALVONEXResult();

            // The request body is built from the raw text of both entries, with no trimming or
            // format checks.
            var pGALVONEXParamsSemak = Newtonsoft.Json.JsonConvert.SerializeObject(new GALVONEXParamsSemak
            {
                phoneno = txtContactNo.Text,
                email = txtEmail.Text

            });

            WebService webService = new WebService();
            try
            {
                galvonexResult = await webService.Result<GALVONEXResult>(WebService.VSPApiService.semak, pGALVONEXParamsSemak);

                // A null status is handled like a non-"true" status. The comparison is ordinal and
                // case-sensitive, so "True" also leads to the prompt.
                if (galvonexResult.status != null)
                {
                    if (galvonexResult.status == "true")
                    {
                        await DisplayAlert(App.App_Name, App.Translate("E-mel berjaya dihantar. Sila semak emel anda."), "Ok");
                    }
                    else
                    {
                        // Confirm is not awaited: SendRequest returns true as soon as the prompt
                        // is shown, and OnAction runs later. Because the registration button is
                        // CancelText, tapping it gives confirmed false, and that opens vDaftar.
                        Acr.UserDialogs.UserDialogs.Instance.Confirm(new Acr.UserDialogs.ConfirmConfig
                        {
                            Message = App.Translate("Nombor Telefon/Alamat Emel tidak berdaftar. Sila cuba sekali lagi. Sekiranya anda adalah pengguna baharu, klik di sini untuk Daftar Keahlian Baru"),
                            OkText = App.Translate("Tidak"),
                            CancelText = App.Translate("Daftar Keahlian Baru"),
                            Title = App.App_Name,
                            OnAction = async (confirmed) => {
                                if (!confirmed)
                                {
                                    await Navigation.PushModalAsync(new vDaftar());
                                }
                            }
                        });
                    }
                }
                else
                {
                    // Same prompt as the branch above, reached when the response has no status.
                    Acr.UserDialogs.UserDialogs.Instance.Confirm(new Acr.UserDialogs.ConfirmConfig
                    {
                        Message = App.Translate("Nombor Telefon/Alamat Emel tidak berdaftar. Sila cuba sekali lagi. Sekiranya anda adalah pengguna baharu, klik di sini untuk Daftar Keahlian Baru"),
                        OkText = App.Translate("Tidak"),
                        CancelText = App.Translate("Daftar Keahlian Baru"),
                        Title = App.App_Name,
                        OnAction = async (confirmed) => {
                            if (!confirmed)
                            {
                                await Navigation.PushModalAsync(new vDaftar());
                            }
                        }
                    });
                }
            }
            catch (Exception)
            {
                // Any failure in the call or the dialogs ends here with the service-down message.
                // Send_Clicked ignores the returned value.
                await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                return false;
            }

            // True only means the call finished without an exception; it does not mean the email
            // was sent.
            return true;
        }

    }
}
