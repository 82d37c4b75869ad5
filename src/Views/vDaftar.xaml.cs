/*
 * Runs a sign-up form. The user can pick a position on a map page, and the form fills in the
 * coordinates, an address and, by matching text, a state and district. The user then requests a
 * code by phone and email and sends the full profile with that code to a web service. The map
 * button sets openMap and pushes a map page; when this page appears again, OnAppearing consumes
 * that flag once and reads App.LatitudeMap and App.LongitudeMap. The district picker is refilled
 * by ddlState_SelectedIndexChanged from the selected state's name, so it relies on the state list
 * BindState loads in the constructor. Both web service calls first check connectivity and report
 * failures in alerts.
 */
namespace MivaRio.Views
{
    using Acr.UserDialogs;
    using static MivaRio.GlobalDatabase;
    using Newtonsoft.Json;
    using Plugin.Connectivity;
    using Plugin.Permissions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Xamarin.Forms;
    using Xamarin.Forms.Maps;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vDaftar : ContentPage
    {
        /// <summary>
        /// Set just before the map page is pushed and cleared by the next connected OnAppearing, so
        /// geocoding and picker matching run once per map visit rather than on every appearance.
        /// </summary>
        public bool openMap { get; set; }
        /// <summary>
        /// Becomes true after OnAppearing applies a non-zero map latitude to the form; this class
        /// never resets it.
        /// </summary>
        public bool IsPlotMap { get; set; }

        public vDaftar()
        {
            InitializeComponent();
            this.BindState();
            // Submit stays disabled until chkAgree is ticked, because chkAgree_CheckedChanged
            // copies the box state into IsEnabled.
            this.btnSubmit.IsEnabled = false;
        }

        protected override async void OnAppearing()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                if (this.openMap == true)
                {
                    // A zero latitude counts as no map pick, so the form is left as it was, while
                    // openMap is still cleared below.
                    if (App.LatitudeMap != 0)
                    {
                        var geoCoder = new Geocoder();
                        var position = new Position(App.LatitudeMap, App.LongitudeMap);
                        // A failed lookup finds no address, as an empty one does.
                        string possibleAddress = null;
                        try
                        {
                            var approximateLocations = await geoCoder.GetAddressesForPositionAsync(position);
                            // Only the first candidate address is used; an empty result leaves
                            // possibleAddress null.
                            possibleAddress = approximateLocations.FirstOrDefault();
                        }
                        catch (Exception ex)
                        {

                        }

                        this.txtLatitude.Text = App.LatitudeMap.ToString();
                        this.txtLongitude.Text = App.LongitudeMap.ToString();
                        // Coordinates are written even when no address was found, so txtAddress
                        // can become empty and must then be typed before submitting.
                        this.txtAddress.Text = possibleAddress;

                        // Pickers are matched by case-insensitive substring: an address ending in
                        // ", Selangor" contains the item "Selangor" once both are uppercased. The
                        // loop does not stop at a match, so when several state names occur in the
                        // address, the last matching item wins and its district match is the one
                        // left selected.
                        for (int i = 0; i < this.ddlState.Items.Count; i++)
                        {
                            if (possibleAddress != null && possibleAddress.ToString().ToUpper().Contains(this.ddlState.Items[i].ToString().ToUpper()))
                            {
                                this.ddlState.SelectedIndex = i;
                                // Called directly so the district list is rebuilt for this state
                                // before the inner loop searches it.
                                this.ddlState_SelectedIndexChanged(this.ddlState, null);

                                for (int j = 0; j < this.ddlDistrict.Items.Count; j++)
                                {
                                    if (possibleAddress.ToString().ToUpper().Contains(this.ddlDistrict.Items[j].ToString().ToUpper()))
                                    {
                                        this.ddlDistrict.SelectedIndex = j;
                                        // The first district whose name occurs in the address is
                                        // kept.
                                        break;
                                    }
                                }
                            }
                        }
                        this.IsPlotMap = true;
                    }

                    this.openMap = false;
                }
            }
            base.OnAppearing();
        }

        private void BindState()
        {
            // Only names go into the picker, and later code maps a selected name back to its
            // GL_STATE through GL_STATE_GET, so two states with the same name could not be told
            // apart.
            IList<GL_STATE> state = AppGlobals.GL_STATE_GET_ALL();
            List<string> stateObj = new List<string>();

            foreach (GL_STATE obj in state)
            {
                stateObj.Add(obj.STATE_NAME);
            }

            this.ddlState.ItemsSource = stateObj;
        }

        /// <summary>
        /// Requests a code for the entered phone number and email; the registration handler later
        /// sends whatever is in txtCode as tacNo.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }
            else
            {
                if (string.IsNullOrEmpty(txtContactNo.Text) || string.IsNullOrEmpty(txtEmail.Text))
                {
                    await DisplayAlert(App.App_Name, App.Translate("Sila isikan semua maklumat."), "Ok");
                    return;
                }

                GALVONEXResult vResult = new GALVONEXResult();

                GALVONEXParamsGetCode obj = new GALVONEXParamsGetCode();
                obj.phoneno = txtContactNo.Text;
                obj.email = txtEmail.Text;

                string json = JsonConvert.SerializeObject(obj);

                WebService myservices = new WebService();

                try
                {
                    vResult = await myservices.Result<GALVONEXResult>(WebService.VSPApiService.requestCodeNew, json);

                    // A null status is read as no usable reply and shown as a service outage.
                    // "true" means the code was sent, and any other status shows the server's own
                    // message.
                    if (vResult.status == null)
                    {
                        await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                        return;
                    }
                    else
                    {
                        if (vResult.status == "true")
                        {
                            await DisplayAlert(App.App_Name, App.Translate("SendOTP"), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                        }
                        else
                        {
                            await DisplayAlert(App.App_Name, vResult.message, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception from the call gets the same outage message as a null status.
                    await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                    return;
                }
            }
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }
            else
            {
                // Every text field, both pickers and the agreement box must be filled, but the
                // coordinate fields are not checked, so a profile can be sent with empty latitude
                // and longitude.
                if (string.IsNullOrEmpty(txtAddress.Text) || ddlState.SelectedIndex == -1 || ddlDistrict.SelectedIndex == -1 || string.IsNullOrEmpty(txtCode.Text) || string.IsNullOrEmpty(txtContactNo.Text) || string.IsNullOrEmpty(txtEmail.Text) || string.IsNullOrEmpty(txtIdentity.Text) || string.IsNullOrEmpty(txtLoginName.Text) || string.IsNullOrEmpty(txtName.Text) || chkAgree.IsChecked == false)
                {
                    await DisplayAlert(App.App_Name, App.Translate("Sila isikan semua maklumat."), "Ok");
                    return;
                }

                // Confirm does not wait for the user, so this handler returns at once and
                // registration runs later inside OnAction.
                UserDialogs.Instance.Confirm(new ConfirmConfig
                {
                    Message = App.Translate("Adakah anda pasti untuk hantar maklumat ini?"),
                    OkText = App.Translate("Tidak"),
                    CancelText = App.Translate("Ya"),
                    Title = App.App_Name,
                    OnAction = async (confirm) =>
                    {
                        // The affirmative label sits in the cancel slot, and pressing it yields
                        // false, which is why registration runs only on !confirm.
                        if (!confirm)
                        {
                            String stateName = "";
                            String districtName = "";

                            if (ddlState.SelectedIndex != -1)
                            {
                                stateName = (string)ddlState.ItemsSource[ddlState.SelectedIndex];
                            }

                            if (ddlDistrict.SelectedIndex != -1)
                            {
                                districtName = (string)ddlDistrict.ItemsSource[ddlDistrict.SelectedIndex];
                            }

                            // State and district are looked up again by display name, and the
                            // district search is scoped to the state's STATE_ID, so a district
                            // name is matched only within the chosen state.
                            GL_STATE state = AppGlobals.GL_STATE_GET(stateName);
                            GL_STATE_DISTRICT district = AppGlobals.GL_STATE_DISTRICT_GET(state.STATE_ID, districtName);

                            GALVONEXResult vResult = new GALVONEXResult();

                            GALVONEXParamsRegister obj = new GALVONEXParamsRegister();
                            obj.platform = App.App_OS;
                            obj.handphone = txtContactNo.Text.Trim();
                            obj.email = txtEmail.Text.Trim();
                            // Member and full names are uppercased and trimmed; the other text
                            // fields are only trimmed.
                            obj.membername = txtLoginName.Text.ToUpper().Trim();
                            obj.fullname = txtName.Text.ToUpper().Trim();
                            obj.address = txtAddress.Text.Trim();
                            obj.tacNo = txtCode.Text.Trim();
                            obj.identityno = txtIdentity.Text.Trim();
                            // Coordinates are sent as the raw field text, which is empty if
                            // neither a map pick nor typing filled them.
                            obj.latitute = txtLatitude.Text;
                            obj.logitude = txtLongitude.Text;

                            int stateCode = 0;
                            // A STATE_CODE that is not an integer leaves stateCode at 0: "10"
                            // gives 10, while "A1" gives 0.
                            int.TryParse(state.STATE_CODE, out stateCode);

                            obj.state = stateCode;
                            obj.daerah = district.DISTRICT_ID;

                            string json = JsonConvert.SerializeObject(obj);

                            WebService myservices = new WebService();

                            try
                            {
                                vResult = await myservices.Result<GALVONEXResult>(WebService.VSPApiService.registerNew, json);

                                // A null status shows a save failure, "true" shows success and
                                // closes this modal page, and any other status shows the server
                                // message while the form stays open for correction.
                                if (vResult.status == null)
                                {
                                    await DisplayAlert(App.App_Name, App.Translate("Tidak dapat menyimpan profil pengguna."), "Ok");
                                    return;
                                }
                                else
                                {
                                    if (vResult.status == "true")
                                    {
                                        await DisplayAlert(App.App_Name, App.Translate("No. Permohonan berjaya diserahkan. "), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                        await Navigation.PopModalAsync();
                                    }
                                    else
                                    {
                                        await DisplayAlert(App.App_Name, vResult.message, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Unlike the code request, this path shows the raw exception
                                // message.
                                await DisplayAlert(App.App_Name, ex.Message, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                            }
                        }
                    }
                });


            }
        }

        /// <summary>
        /// Closes the form without sending anything.
        /// </summary>
        private async void Button_Clicked_2(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        private void ddlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no state selected, the district list is emptied so that no district from an
            // earlier state remains.
            if (ddlState.SelectedIndex != -1)
            {
                IList<GL_STATE_DISTRICT> dist = AppGlobals.GL_STATE_DISTRICT_GET_STATE_ID(AppGlobals.GL_STATE_GET((string)ddlState.ItemsSource[ddlState.SelectedIndex]).STATE_ID);
                List<string> districtObj = new List<string>();

                foreach (GL_STATE_DISTRICT obj in dist)
                {
                    districtObj.Add(obj.DISTRICT_NAME);
                }

                this.ddlDistrict.ItemsSource = districtObj;
            }
            else
            {
                this.ddlDistrict.ItemsSource = new List<string>();
            }
        }

        private void chkAgree_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            this.btnSubmit.IsEnabled = this.chkAgree.IsChecked;
        }

        private async void Button_Clicked_3(object sender, EventArgs e)
        {
            // Location permission is asked for before the map opens; any result other than Granted
            // returns before openMap is set, so OnAppearing ignores the next appearance.
            var status = await CrossPermissions.Current.RequestPermissionAsync<LocationPermission>();

            if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan akses lokasi di App Permissions sebelum meneruskan."), "Ok");
                return;
            }

            this.openMap = true;

            // get from current loaction if lon,lat not found
            double lat = 0;
            double lon = 0;

            double.TryParse(this.txtLatitude.Text, out lat);
            double.TryParse(this.txtLongitude.Text, out lon);

            // Empty or unparsable fields give 0 from TryParse, and only when both are 0 is the
            // device position fetched; a typed latitude of 3.1 with an empty longitude keeps (3.1,
            // 0).
            if (lat == 0 && lon == 0)
            {
                await AppGlobals.UpdateLocation();
                lat = Double.Parse(App.Latitude);
                lon = Double.Parse(App.Longitude);
            }

            vMAPHome mapHome = new vMAPHome
            {
                latitud = lat,
                longitud = lon,
                tempat = this.txtAddress.Text
            };

            // Called after the initializer, once latitud, longitud and tempat hold the form's
            // values.
            mapHome.SetCoordinates();

            // Pushed modally; when it is popped, this page's OnAppearing runs again with openMap
            // set and picks up App.LatitudeMap and App.LongitudeMap.
            await Navigation.PushModalAsync(mapHome);
        }

    }
}
