/*
 * Edits the signed-in member's profile: fields start from App.USER_INFO, state and district
 * pickers fill from AppGlobals lookups, and saving posts the form to the web service. The state
 * picker drives the district picker, so a district can only be chosen once a state is selected.
 * The location button sets openMap and opens vMAPHome as a modal page. When this page reappears,
 * OnAppearing reads the point in App.LatitudeMap and App.LongitudeMap, reverse-geocodes it and
 * tries to match state and district by name. Saving needs a code, which the other button requests
 * for the entered phone and email.
 */
using System;
using MivaRio.ViewModels;
using System.Collections.Generic;
using Acr.UserDialogs;
using System.Linq;
using static MivaRio.GlobalDatabase;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Plugin.Permissions;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vProfile : ContentPage
    {
        /// <summary>
        /// Set just before the map page is pushed, so that the next OnAppearing knows it follows a
        /// map visit; cleared there after one use.
        /// </summary>
        public bool openMap { get; set; }
        public bool IsPlotMap { get; set; }

        /// <summary>
        /// The state list must be bound before LoadInfo runs, because LoadInfo selects the stored
        /// state by finding its name among the picker items.
        /// </summary>
        public vProfile()
        {
            InitializeComponent();

            BindState();

            LoadInfo();
        }

        /// <summary>
        /// Also runs when the modal map page closes. Without a connection, or without openMap,
        /// nothing is changed.
        /// </summary>
        protected override async void OnAppearing()
        {

            if (CrossConnectivity.Current.IsConnected)
            {
                if (openMap)
                {
                    // A zero latitude counts as no point chosen: the fields stay as they were, but
                    // openMap is still cleared below.
                    if (App.LatitudeMap != 0)
                    {
                        Geocoder geoCoder = new Geocoder();
                        Position position = new Position(App.LatitudeMap, App.LongitudeMap);
                        // With no address found, or a failed lookup, the point is kept and the
                        // address is left open for the user to type.
                        string currentAddress = null;
                        try
                        {
                            IEnumerable<string> approximateLines = await geoCoder.GetAddressesForPositionAsync(position);
                            currentAddress = approximateLines.FirstOrDefault();
                        }
                        catch (Exception ex)
                        {

                        }

                        txtLatitude.Text = App.LatitudeMap.ToString();
                        txtLongitude.Text = App.LongitudeMap.ToString();
                        txtAddress.Text = currentAddress;
                        // The address box is locked when the geocoder supplied an address, and
                        // left editable only when none was found.
                        txtAddress.IsEnabled = currentAddress == null;

                        // Matches by plain substring, ignoring case: if the first address line
                        // contains a state's name, that state is selected and locked. The loop has
                        // no break, so if several state names occur, the last match in picker
                        // order is the one left selected.
                        for (int stateIndex = 0; stateIndex < ddlState.Items.Count; stateIndex++)
                        {
                            if (currentAddress != null && currentAddress.ToUpper().Contains(ddlState.Items[stateIndex].ToString().ToUpper()))
                            {
                                ddlState.SelectedIndex = stateIndex;
                                // Called directly so the district list for the new state is in
                                // place before the districts are searched below.
                                ddlState_SelectedIndexChanged(ddlState, null);

                                ddlState.IsEnabled = false;

                                for (int districtIndex = 0; districtIndex < ddlDistrict.Items.Count; districtIndex++)
                                {
                                    // Searches the districts of the state just matched, picks the
                                    // first whose name appears in the address, and locks it; if
                                    // none appears, the district picker stays editable.
                                    if (currentAddress.ToString().ToUpper().Contains(ddlDistrict.Items[districtIndex].ToString().ToUpper()))
                                    {
                                        ddlDistrict.SelectedIndex = districtIndex;
                                        ddlDistrict.IsEnabled = false;
                                        break;
                                    }
                                }
                            }

                        }

                        IsPlotMap = true;
                    }

                    openMap = false;

                }
            }

            base.OnAppearing();
        }

        private void LoadInfo()
        {
            // The member number label holds the value decrypted from GLOBAL_INFO.PASSWORD;
            // Button_Clicked_1 sends the same value as memberID.
            lblLoginName.Text = App.USER_INFO.USER_NAME.ToString();
            lblMemberNo.Text = Encryption2020.psDecrypt(App.GLOBAL_INFO.PASSWORD);

            txtName.Text = App.USER_INFO.NAME.ToString();
            txtAddress.Text = App.USER_INFO.ADDRESS.ToString();
            txtContactNo.Text = App.USER_INFO.MOBILE_NO.ToString();
            txtEmail.Text = App.USER_INFO.EMAIL.ToString();
            txtIdentity.Text = App.USER_INFO.NEW_ID.ToString();
            txtLatitude.Text = App.USER_INFO.LAT.ToString();
            txtLongitude.Text = App.USER_INFO.LNG.ToString();

            int intStateID = 0;
            Int32.TryParse(App.USER_INFO.STATE_CODE, out intStateID);

            int intDistrictID = 0;
            Int32.TryParse(App.USER_INFO.DISTRICT_CODE, out intDistrictID);

            // The state is found by its stored code, then selected in the picker by exact name
            // equality. With no match, both pickers stay unselected.
            GL_STATE _state = AppGlobals.GL_STATE_GET_CODE(App.USER_INFO.STATE_CODE);
            if (_state != null)
            {
                for (int i = 0; i < ddlState.Items.Count; i++)
                {
                    if (ddlState.Items[i] == _state.STATE_NAME)
                    {
                        ddlState.SelectedIndex = i;
                    }
                }

                // Fills the district picker for the chosen state; the district can only be matched
                // by name after this call.
                ddlState_SelectedIndexChanged(ddlState, null);

                // The district is looked up by state ID together with the district code parsed
                // above; a code that fails to parse leaves it as 0.
                var objState = AppGlobals.GL_STATE_DISTRICT_GET(_state.STATE_ID, intDistrictID);
                if (objState != null)
                {
                    for (int i = 0; i < ddlDistrict.Items.Count; i++)
                    {
                        if (ddlDistrict.Items[i] == objState.DISTRICT_NAME)
                        {
                            ddlDistrict.SelectedIndex = i;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Fills the state picker with names only, so the rest of the page maps a selection back to
        /// its record by name through AppGlobals.GL_STATE_GET.
        /// </summary>
        private void BindState()
        {
            IList<GL_STATE> lstState = AppGlobals.GL_STATE_GET_ALL();
            List<string> states = new List<string>();

            foreach (var state in lstState)
            {
                states.Add(state.STATE_NAME);
            }

            ddlState.ItemsSource = states;
        }

        /// <summary>
        /// Asks the service to send a code to the entered phone number and email; Button_Clicked_1
        /// sends this code back as tacNo. Only an empty phone field stops the request.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                // Offline, no code is requested.
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }

            if (txtContactNo.Text == "")
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila isikan semua maklumat."), "Ok");
                return;
            }

            GALVONEXResult resct = new GALVONEXResult();

            GALVONEXParamsGetCode _requestCode = new GALVONEXParamsGetCode() { phoneno = txtContactNo.Text, email = txtEmail.Text };
            string param = Newtonsoft.Json.JsonConvert.SerializeObject(_requestCode);

            WebService _webServices = new WebService();

            try
            {
                resct = await _webServices.Result<GALVONEXResult>(WebService.VSPApiService.requestCodeNew, param);

                // The service reports success as the string "true". A null status, like a thrown
                // exception, is shown as the service-down message; any other status shows the
                // returned message, passed through App.Translate.
                if (resct.status != null)
                {
                    if (resct.status == "true")
                    {
                        await DisplayAlert(App.App_Name, App.Translate("SendOTP"), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                    }
                    else
                    {
                        await DisplayAlert(App.App_Name, App.Translate(resct.message), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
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

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }

            // The code field is checked with IsNullOrEmpty, while the other text fields are only
            // compared with the empty string.
            if (txtAddress.Text == "" || ddlState.SelectedIndex == -1 || ddlDistrict.SelectedIndex == -1 || string.IsNullOrEmpty(txtCode.Text) || txtContactNo.Text == "" || txtEmail.Text == "" || txtIdentity.Text == "" || txtName.Text == "")
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila isikan semua maklumat."), "Ok");
                return;
            }

            // The labels are placed so that the button filling the Cancel slot carries "Ya" and
            // the OK slot carries "Tidak". The handler below acts only when confirmed is false,
            // which is the Cancel-slot button.
            UserDialogs.Instance.Confirm(new ConfirmConfig
            {
                Message = App.Translate("Anda bersetuju bahawa semua maklumat telah diisi dengan betul."),
                OkText = App.Translate("Tidak"),
                CancelText = App.Translate("Ya"),
                Title = App.App_Name,
                OnAction = async (confirmed) =>
                {
                    if (!confirmed)
                    {
                        string strState = "";
                        string strDistrict = "";

                        if (ddlState.SelectedIndex != -1)
                        {
                            strState = (string)ddlState.ItemsSource[ddlState.SelectedIndex];
                        }


                        if (ddlDistrict.SelectedIndex != -1)
                        {
                            strDistrict = (string)ddlDistrict.ItemsSource[ddlDistrict.SelectedIndex];
                        }

                        // The selected state and district names are turned back into records:
                        // state by name, then district by that state's ID and name.
                        var objState = AppGlobals.GL_STATE_GET(strState);
                        GL_STATE_DISTRICT objDistrict = AppGlobals.GL_STATE_DISTRICT_GET(objState.STATE_ID, strDistrict);

                        GALVONEXResult resct = new GALVONEXResult();
                        GALVONEXParamsUpdate _requestUpdate = new GALVONEXParamsUpdate()
                        {
                            memberID = Encryption2020.psDecrypt(App.GLOBAL_INFO.PASSWORD),
                            handphone = this.txtContactNo.Text.Trim(),
                            email = txtEmail.Text.Trim(),
                            membername = lblLoginName.Text.ToUpper().Trim(),
                            fullname = txtName.Text.ToUpper().Trim(),
                            address = txtAddress.Text.Trim(),
                            tacNo = this.txtCode.Text.Trim(),
                            identityno = txtIdentity.Text.Trim(),
                            latitute = txtLatitude.Text,
                            logitude = txtLongitude.Text
                        };

                        // The state is sent as its STATE_CODE parsed to an integer, not as
                        // STATE_ID; a code that does not parse sends 0. The district is sent as
                        // DISTRICT_ID.
                        int stateid = 0;
                        Int32.TryParse(objState.STATE_CODE, out stateid);
                        _requestUpdate.state = stateid;
                        _requestUpdate.daerah = objDistrict.DISTRICT_ID;

                        var param = Newtonsoft.Json.JsonConvert.SerializeObject(_requestUpdate);

                        WebService _webServices = new WebService();

                        try
                        {
                            resct = await _webServices.Result<GALVONEXResult>(WebService.VSPApiService.updateMember, param);

                            if (resct.status != null)
                            {
                                if (resct.status == "true")
                                {
                                    // Only after the service accepts the update is the in-memory
                                    // profile overwritten and saved through USER_INFO_SAVE, so a
                                    // rejected update leaves the stored profile unchanged. The
                                    // next LoadInfo reads these values back.
                                    App.USER_INFO.MOBILE_NO = txtContactNo.Text;
                                    App.USER_INFO.EMAIL = txtEmail.Text;
                                    App.USER_INFO.NAME = txtName.Text;
                                    App.USER_INFO.NEW_ID = txtIdentity.Text;
                                    App.USER_INFO.ADDRESS = txtAddress.Text;
                                    App.USER_INFO.STATE_CODE = stateid.ToString();
                                    App.USER_INFO.DISTRICT_CODE = objDistrict.DISTRICT_ID.ToString();
                                    App.USER_INFO.LAT = txtLatitude.Text;
                                    App.USER_INFO.LNG = txtLongitude.Text;

                                    AppGlobals.USER_INFO_SAVE(App.USER_INFO);

                                    await DisplayAlert(App.App_Name, App.Translate("Maklumat ahli berjaya dikemas kini."), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));

                                    // Goes to the first item of the first shell section, the same
                                    // place the back button leads.
                                    Shell.Current.CurrentItem = Shell.Current.Items[0].Items[0];

                                }
                                else
                                {
                                    // The service message is shown as returned, without
                                    // App.Translate, unlike in Button_Clicked.
                                    await DisplayAlert(App.App_Name, resct.message, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                }
                            }
                            else
                            {
                                await DisplayAlert(App.App_Name, App.Translate("Tidak dapat menyimpan profil pengguna."), "Ok");
                            }
                        }
                        catch (Exception ex)
                        {

                            await DisplayAlert(App.App_Name, ex.Message, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                        }
                    }
                }
            });
        }

        /// <summary>
        /// A cleared state selection empties the district list. Each change builds a new list, so
        /// any earlier district selection is lost.
        /// </summary>
        private void ddlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlState.SelectedIndex != -1)
            {
                var objState = AppGlobals.GL_STATE_GET((string)ddlState.ItemsSource[ddlState.SelectedIndex]);
                IList<GL_STATE_DISTRICT> lstDistrict = AppGlobals.GL_STATE_DISTRICT_GET_STATE_ID(objState.STATE_ID);

                List<string> districts = new List<string>();

                foreach (var state in lstDistrict)
                {
                    districts.Add(state.DISTRICT_NAME);
                }

                ddlDistrict.ItemsSource = districts;
            }
            else
            {
                ddlDistrict.ItemsSource = new List<string>();
            }
        }

        private void btnBack_Clicked(object sender, EventArgs e)
        {
            Shell.Current.CurrentItem = Shell.Current.Items[0].Items[0];
        }

        /// <summary>
        /// Without granted location permission the map is not opened and openMap stays unchanged.
        /// </summary>
        private async void Button_Clicked_2(object sender, EventArgs e)
        {
            var status = await CrossPermissions.Current.RequestPermissionAsync<LocationPermission>();
            if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan akses lokasi di App Permissions sebelum meneruskan."), "Ok");
                return;
            }

            // Set before the modal push, because OnAppearing runs again when the map page is
            // closed and reads this flag.
            openMap = true;

            double latitud = 0;
            double longitud = 0;

            Double.TryParse(txtLatitude.Text, out latitud);
            Double.TryParse(txtLongitude.Text, out longitud);

            // Text that does not parse leaves the value at 0, so fields that are empty or
            // unreadable count as no saved point. The device location from
            // AppGlobals.UpdateLocation is used instead, read from the strings App.Latitude and
            // App.Longitude.
            if (latitud == 0 && longitud == 0)
            {
                await AppGlobals.UpdateLocation();
                latitud = Double.Parse(App.Latitude);
                longitud = Double.Parse(App.Longitude);
            }

            var mapPage = new vMAPHome
            {
                latitud = latitud,
                longitud = longitud,
                tempat = txtAddress.Text
            };

            // The map page is given the start point and current address, and SetCoordinates is
            // called before the page is shown.
            mapPage.SetCoordinates();
            await Navigation.PushModalAsync(mapPage);
        }
    }
}
