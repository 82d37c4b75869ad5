/*
 * Drives a member profile form. The constructor fills the state picker and then loads the fields
 * from App.USER_INFO. One button sends the phone number and email to requestCodeNew, and another
 * sends the whole form with the entered code to updateMember; on success it copies the form back
 * into App.USER_INFO and saves it. A third button sets openMap and opens a map page modally, and
 * the next OnAppearing reverse-geocodes App.LatitudeMap and App.LongitudeMap into the coordinate,
 * address and picker fields. District items come only from ddlState_SelectedIndexChanged, so it
 * must run before any district is selected.
 */
using static MivaRio.GlobalDatabase;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
using MivaRio.ViewModels;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vProfileFirst : ContentPage
    {
        /// <summary>
        /// Set by Button_Clicked_2 just before the map page is pushed, and cleared by OnAppearing
        /// after a connected appearance. The map result is therefore applied once. An appearance
        /// without a connection leaves it set, so the result is applied on a later appearance.
        /// </summary>
        public bool openMap { get; set; }
        /// <summary>
        /// Set to true by OnAppearing once a nonzero map latitude has been written into the form.
        /// </summary>
        public bool IsPlotMap { get; set; }

        public vProfileFirst()
        {
            InitializeComponent();

            // BindState must run before LoadInfo, because LoadInfo selects the saved state by
            // searching ddlState's items, which would otherwise be empty.
            BindState();

            LoadInfo();
        }
        protected async override void OnAppearing()
        {
            if (CrossConnectivity.Current.IsConnected && openMap)
            {
                // A latitude of exactly zero counts as no map choice: the fields are left
                // untouched, but openMap is still cleared below.
                if (App.LatitudeMap != 0)
                {

                    var geoCoder = new Geocoder();
                    var position = new Position(App.LatitudeMap, App.LongitudeMap);
                    // Only the first candidate address is used. It is null when the geocoder
                    // returns none or fails, and the address box is then cleared.
                    string poss = null;
                    // Any geocoder exception is swallowed, so the coordinates are still written
                    // and the address box is cleared.
                    try
                    {
                        var possibleAddresses = await geoCoder.GetAddressesForPositionAsync(position);
                        poss = possibleAddresses.FirstOrDefault();
                    }
                    catch (Exception ex)
                    {

                    }

                    txtLatitude.Text = App.LatitudeMap.ToString();
                    txtLongitude.Text = App.LongitudeMap.ToString();
                    txtAddress.Text = poss;

                    if (poss != null)
                    {
                        // Each state name is tested as a case-insensitive substring of the whole
                        // address. The outer loop has no break, so if several state names occur,
                        // the last match stays selected along with its districts.
                        for (int i = 0; i < ddlState.Items.Count; i++)
                        {
                            if (poss.ToString().ToUpper().Contains(ddlState.Items[i].ToString().ToUpper()))
                            {
                                ddlState.SelectedIndex = i;
                                // Called directly so that ddlDistrict is refilled for the newly
                                // chosen state before the district search below reads its items.
                                ddlState_SelectedIndexChanged(ddlState, null);
                                // Stops at the first district name found in the address, using the
                                // same upper-cased substring test.
                                for (int j = 0; j < ddlDistrict.Items.Count; j++)
                                {
                                    if (poss.ToString().ToUpper().Contains(ddlDistrict.Items[j].ToString().ToUpper()))
                                    {
                                        ddlDistrict.SelectedIndex = j;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    IsPlotMap = true;
                }
                openMap = false;
            }

            base.OnAppearing();
        }

        private void LoadInfo()
        {

            if (!String.IsNullOrEmpty(App.USER_INFO.USER_NAME))
                lblLoginName.Text = App.USER_INFO.USER_NAME.ToString();

            // The label shows the decrypted stored password value, and the same decryption
            // supplies memberID in the update request.
            if (!String.IsNullOrEmpty(App.GLOBAL_INFO.PASSWORD))
                lblMemberNo.Text = Encryption2020.psDecrypt(App.GLOBAL_INFO.PASSWORD);

            if (!String.IsNullOrEmpty(App.USER_INFO.NAME))
                txtName.Text = App.USER_INFO.NAME.ToString();

            if (!String.IsNullOrEmpty(App.USER_INFO.ADDRESS))
                txtAddress.Text = App.USER_INFO.ADDRESS.ToString();

            if (!String.IsNullOrEmpty(App.USER_INFO.MOBILE_NO))
                txtContactNo.Text = App.USER_INFO.MOBILE_NO.ToString();

            if (!String.IsNullOrEmpty(App.USER_INFO.EMAIL))
                txtEmail.Text = App.USER_INFO.EMAIL.ToString();

            if (!String.IsNullOrEmpty(App.USER_INFO.NEW_ID))
                txtIdentity.Text = App.USER_INFO.NEW_ID.ToString();

            if (!String.IsNullOrEmpty(App.USER_INFO.LAT))
                txtLatitude.Text = App.USER_INFO.LAT.ToString();

            if (!String.IsNullOrEmpty(App.USER_INFO.LNG))
                txtLongitude.Text = App.USER_INFO.LNG.ToString();

            int stateid = 0;
            if (!String.IsNullOrEmpty(App.USER_INFO.STATE_CODE))
                int.TryParse(App.USER_INFO.STATE_CODE, out stateid);

            // daerahid stays 0 when DISTRICT_CODE is empty or not an integer, and it is passed to
            // the district lookup as it is.
            int daerahid = 0;
            if (!String.IsNullOrEmpty(App.USER_INFO.DISTRICT_CODE))
                int.TryParse(App.USER_INFO.DISTRICT_CODE, out daerahid);


            if (!String.IsNullOrEmpty(App.USER_INFO.STATE_CODE))
            {
                // The state is found by its code, but the picker is matched by name, since
                // ddlState holds only STATE_NAME strings.
                GL_STATE GL_STATE_SELECTED = AppGlobals.GL_STATE_GET_CODE(App.USER_INFO.STATE_CODE);
                if (GL_STATE_SELECTED != null)
                {
                    for (int i = 0; i < ddlState.Items.Count; i++)
                    {
                        if (ddlState.Items[i] == GL_STATE_SELECTED.STATE_NAME)
                            ddlState.SelectedIndex = i;
                    }

                    // Refills the districts for the chosen state. If no name matched,
                    // SelectedIndex keeps its previous value, which is -1 on first load, and the
                    // handler then sets an empty district list.
                    ddlState_SelectedIndexChanged(ddlState, null);

                    GL_STATE_DISTRICT objDistrict = AppGlobals.GL_STATE_DISTRICT_GET(GL_STATE_SELECTED.STATE_ID, daerahid);
                    if (objDistrict != null)
                    {
                        for (int i = 0; i < ddlDistrict.Items.Count; i++)
                        {
                            if (ddlDistrict.Items[i] == objDistrict.DISTRICT_NAME)
                                ddlDistrict.SelectedIndex = i;
                        }
                    }
                }
            }

        }

        private void BindState()
        {
            // Items keep the order GL_STATE_GET_ALL returns. Later code maps a selected item back
            // to its state record only by name.
            var state = AppGlobals.GL_STATE_GET_ALL();

            List<string> obj = new List<string>();
            foreach (GlobalDatabase.GL_STATE objRow in state)
            {
                obj.Add(objRow.STATE_NAME);
            }
            ddlState.ItemsSource = obj;
        }

        async void Button_Clicked(object sender, EventArgs e)
        {


            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }

            // Only the phone number is required for the code request. The email is serialized as
            // it stands, even when empty.
            if (String.IsNullOrEmpty(txtContactNo.Text))
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila isikan semua maklumat."), "Ok");
                return;
            }

            var resp = new GALVONEXResult();

            string str = JsonConvert.SerializeObject(new GALVONEXParamsGetCode()
            {
                phoneno = txtContactNo.Text,
                email = txtEmail.Text
            });



            var webservice = new WebService();
            try
            {

                resp = await webservice.Result<GALVONEXResult>(WebService.VSPApiService.requestCodeNew, str);


                // A null status is handled like an exception and shows the service-down message. A
                // success status is recognised only by the exact string "true".
                if (resp.status != null)
                {



                    if (resp.status == "true")
                    {
                        await DisplayAlert(App.App_Name, App.Translate("SendOTP"), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                    }
                    else
                    {
                        // On refusal, the service's own message is passed through Translate before
                        // it is shown.
                        await DisplayAlert(App.App_Name, App.Translate(resp.message), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                    }

                }
                else
                {
                    await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                }

            }
            catch (Exception)
            {
                await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
            }

        }

        async void Button_Clicked_1(object sender, EventArgs e)
        {


            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }

            // Every text field, a state, a district and the code from the earlier request must be
            // present before the confirmation appears. Latitude and longitude are not checked.
            if (String.IsNullOrEmpty(txtAddress.Text) || ddlState.SelectedIndex == -1 || ddlDistrict.SelectedIndex == -1 || String.IsNullOrEmpty(txtCode.Text)
                || String.IsNullOrEmpty(txtContactNo.Text) || String.IsNullOrEmpty(txtEmail.Text)
                || String.IsNullOrEmpty(txtIdentity.Text) || String.IsNullOrEmpty(txtName.Text))
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila isikan semua maklumat."), "Ok");
                return;
            }


            /// CONFIRMATION
            var config = new ConfirmConfig()
            {
                Message = App.Translate("Anda bersetuju bahawa semua maklumat telah diisi dengan betul."),
                OkText = App.Translate("Tidak"),
                CancelText = App.Translate("Ya"),
                Title = App.App_Name,
                OnAction = async (confirmed) =>
                {
                    // OnAction receives true for the button labelled with OkText and false for the
                    // one labelled with CancelText. The update runs only on false, that is, from
                    // the CancelText button.
                    if (!confirmed)
                    {
                        string GL_STATE_SELECTED_NAME = "";
                        string objDistricName = "";

                        if (ddlState.SelectedIndex != -1)
                            GL_STATE_SELECTED_NAME = (string)ddlState.ItemsSource[ddlState.SelectedIndex];

                        if (ddlDistrict.SelectedIndex != -1)
                            objDistricName = (string)ddlDistrict.ItemsSource[ddlDistrict.SelectedIndex];


                        // The selected names are turned back into records because the request
                        // needs the state's code and the district's id rather than their names.
                        GL_STATE objSelectedState = AppGlobals.GL_STATE_GET(GL_STATE_SELECTED_NAME);


                        GL_STATE_DISTRICT objDistrict = AppGlobals.GL_STATE_DISTRICT_GET(objSelectedState.STATE_ID, objDistricName);


                        var resp = new GALVONEXResult();
                        var updateParams = new GALVONEXParamsUpdate()
                        {
                            memberID = Encryption2020.psDecrypt(App.GLOBAL_INFO.PASSWORD),
                            handphone = txtContactNo.Text.Trim(),
                            email = txtEmail.Text.Trim(),
                            membername = lblLoginName.Text.ToUpper().Trim(),
                            fullname = txtName.Text.ToUpper().Trim(),
                            address = txtAddress.Text.Trim(),
                            tacNo = txtCode.Text.Trim(),
                            identityno = txtIdentity.Text.Trim(),
                            latitute = txtLatitude.Text,
                            logitude = txtLongitude.Text
                        };



                        // state is sent as STATE_CODE parsed to an int, which becomes 0 if it is
                        // not numeric, while daerah takes the district's DISTRICT_ID.
                        int stateid = 0;
                        int.TryParse(objSelectedState.STATE_CODE, out stateid);

                        updateParams.state = stateid;
                        updateParams.daerah = objDistrict.DISTRICT_ID;

                        string str = JsonConvert.SerializeObject(updateParams);

                        var webservice = new WebService();
                        try
                        {
                            resp = await webservice.Result<GALVONEXResult>(WebService.VSPApiService.updateMember, str);

                            if (resp.status != null)
                            {
                                #region response status true or false

                                // Only on success are the form values copied into App.USER_INFO.
                                // The state and district are stored in the same numeric forms that
                                // were sent, so LoadInfo can reselect them by code next time.
                                if (resp.status == "true")
                                {
                                    App.USER_INFO.MOBILE_NO = txtContactNo.Text;
                                    App.USER_INFO.EMAIL = txtEmail.Text;
                                    App.USER_INFO.NAME = txtName.Text;
                                    App.USER_INFO.NEW_ID = txtIdentity.Text;
                                    App.USER_INFO.ADDRESS = txtAddress.Text;
                                    App.USER_INFO.STATE_CODE = stateid.ToString();
                                    App.USER_INFO.DISTRICT_CODE = objDistrict.DISTRICT_ID.ToString();
                                    App.USER_INFO.LAT = txtLatitude.Text;
                                    App.USER_INFO.LNG = txtLongitude.Text;


                                    // Persisted before the alert and the modal pop, so the saved
                                    // profile is already stored when the page closes.
                                    AppGlobals.USER_INFO_SAVE(App.USER_INFO);

                                    await DisplayAlert(App.App_Name, App.Translate("Maklumat ahli berjaya dikemas kini."), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));

                                    await Navigation.PopModalAsync();
                                }
                                else
                                {
                                    // Unlike the code request, the refusal message is shown as
                                    // received, without Translate.
                                    await DisplayAlert(App.App_Name, resp.message, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                }
                                #endregion            

                            }
                            else
                            {
                                await DisplayAlert(App.App_Name, App.Translate("Tidak dapat menyimpan profil pengguna."), "Ok");
                            }

                        }
                        catch (Exception ex)
                        {
                            // The exception's own text is shown here, whereas Button_Clicked shows
                            // the generic service-down message.
                            await DisplayAlert(App.App_Name, ex.Message, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                        }
                    }
                }
            };

            // Confirm does not wait for an answer. Button_Clicked_1 returns at once, and the
            // update happens later inside OnAction.
            UserDialogs.Instance.Confirm(config);

        }






        /// <summary>
        /// Rebuilds the district names for the selected state, found by its name. With no state
        /// selected, the district list is emptied.
        /// </summary>
        void ddlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlState.SelectedIndex != -1)
            {
                GL_STATE GL_STATE_SELECTED = AppGlobals.GL_STATE_GET((string)ddlState.ItemsSource[ddlState.SelectedIndex]);
                var stateDistrict = AppGlobals.GL_STATE_DISTRICT_GET_STATE_ID(GL_STATE_SELECTED.STATE_ID);

                List<string> obj = new List<string>();
                foreach (GlobalDatabase.GL_STATE_DISTRICT objRow in stateDistrict)
                {
                    obj.Add(objRow.DISTRICT_NAME);
                }
                ddlDistrict.ItemsSource = obj;
            }
            else
            {
                ddlDistrict.ItemsSource = new List<string>();
            }


        }



        /// <summary>
        /// Closes this modal page without sending or saving any edits.
        /// </summary>
        private void btnBack_Clicked(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }

        private async void Button_Clicked_2(object sender, EventArgs e)
        {
            var status = await CrossPermissions.Current.RequestPermissionAsync<LocationPermission>();
            if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan akses lokasi di App Permissions sebelum meneruskan."), "Ok");
                return;
            }

            // Set before pushing the map page, so that the next OnAppearing applies
            // App.LatitudeMap and App.LongitudeMap to the form.
            openMap = true;

            double latGet = 0;
            double lngGet = 0;
            double.TryParse(txtLatitude.Text, out latGet);
            double.TryParse(txtLongitude.Text, out lngGet);

            // Empty or unparseable fields give 0. Only when both are 0 is the device location
            // refreshed, and App.Latitude and App.Longitude are then read with double.Parse, which
            // throws on text it cannot parse.
            if (latGet == 0 && lngGet == 0)
            {
                await AppGlobals.UpdateLocation();
                latGet = double.Parse(App.Latitude);
                lngGet = double.Parse(App.Longitude);
            }

            vMAPHome pageMaps = new vMAPHome()
            {
                latitud = latGet,
                longitud = lngGet,
                tempat = txtAddress.Text
            };

            // Called after the object initializer, so it sees the latitud, longitud and tempat
            // values set above.
            pageMaps.SetCoordinates();
            await Navigation.PushModalAsync(pageMaps);
        }

    }
}
