/*
 * Collects a complaint with its location, state and district, free text and media attachments, and
 * posts it to a web service. The location comes from one of two places. The device position is
 * filled in when the page appears, or a point is plotted on a map page, which OnAppearing reads
 * back on return through the openMap flag and App.LatitudeMap. Photos, videos and picked files
 * collect in an ObservableCollection bound to MyListView; on Android each keeps its open stream,
 * and elsewhere a copy sits in the cache directory. Submitting first sends the complaint, then
 * uploads the attachments under the returned complaint number, and clears the form only when both
 * succeed.
 */
using Octane.Xamarin.Forms.VideoPlayer;
using Plugin.Connectivity;
using Plugin.Permissions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Maps;
using MivaRio.ViewModels;
using Acr.UserDialogs;
using Plugin.Permissions.Abstractions;
using System.IO;
using Plugin.DeviceInfo;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vAduan : ContentPage
    {
        /// <summary>
        /// Set just before the map page is pushed, so the next OnAppearing, which runs on return,
        /// reads the plotted point instead of the device position; that branch sets it back to
        /// false.
        /// </summary>
        public bool openMap { get; set; }
        /// <summary>
        /// Gates submission. It becomes true only when a return from the map finds a nonzero
        /// App.LatitudeMap, and it is cleared after a successful send, so every complaint needs its
        /// own plot.
        /// </summary>
        public bool IsPlotMap { get; set; }
        /// <summary>
        /// Holds the cache path built for the last captured photo, or null after a canceled
        /// capture; on this page it is only written to the console log.
        /// </summary>
        string PhotoPath = "";
        string VideoPath = "";
        /// <summary>
        /// BindState fills a picker that exists only once InitializeComponent has run, so the order
        /// of these two calls matters.
        /// </summary>
        public vAduan()
        {
            InitializeComponent();
            BindState();
        }

        /// <summary>
        /// Runs on first display and again after every return from a pushed page such as the map,
        /// so both branches avoid overwriting what the user already has. With no connection neither
        /// branch runs and the form is left as it is.
        /// </summary>
        protected async override void OnAppearing()
        {
            if (CrossConnectivity.Current.IsConnected == true)
            {
                if (openMap == false)
                {
                    // The device position is filled in only while the latitude field is still
                    // empty, so a later appearance never replaces coordinates already shown.
                    if (string.IsNullOrEmpty(txtLatitude.Text))
                    {
                        try
                        {
                            // If no position has been cached yet, one is fetched first. Should it
                            // still be empty, Double.Parse throws and the empty catch leaves all
                            // three fields unchanged.
                            if (string.IsNullOrEmpty(App.Latitude))
                            {
                                await AppGlobals.UpdateLocation();
                            }
                            Geocoder geoCoder = new Geocoder();
                            // Double.Parse reads App.Latitude and App.Longitude with the current
                            // culture's number format.
                            Position position = new Position(Double.Parse(App.Latitude), Double.Parse(App.Longitude));
                            var possibleAddresses = await geoCoder.GetAddressesForPositionAsync(position);
                            // Only the first geocoded address is used; an empty result gives null,
                            // which leaves the address field blank.
                            string Address = possibleAddresses.FirstOrDefault();

                            txtLatitude.Text = App.Latitude;
                            txtLongitude.Text = App.Longitude;
                            txtAddress.Text = Address;

                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
                else
                {
                    // A zero latitude counts as no plotted point: the fields, pickers and
                    // IsPlotMap are left as they were, but openMap is still reset below.
                    if (App.LatitudeMap != 0)
                    {
                        Geocoder geoCoder = new Geocoder();
                        Position position = new Position(App.LatitudeMap, App.LongitudeMap);
                        // A failed lookup keeps the plotted point with no address, and the address
                        // is then left open for the user to type.
                        string Address = null;
                        try
                        {
                            var possibleAddresses = await geoCoder.GetAddressesForPositionAsync(position);
                            Address = possibleAddresses.FirstOrDefault();
                        }
                        catch (Exception ex)
                        {

                        }

                        // ToString uses the current culture, and Button_Clicked later reads these
                        // fields back with double.TryParse.
                        txtLatitude.Text = App.LatitudeMap.ToString();
                        txtLongitude.Text = App.LongitudeMap.ToString();
                        txtAddress.Text = Address;
                        txtAddress.IsEnabled = Address == null;

                        for (int i = 0; i < ddlState.Items.Count; i++)
                        {
                            // State and district are picked by case-insensitive substring match of
                            // their names against the geocoded address. The loop does not stop at
                            // the first state match, so the last matching state in the list wins.
                            // A match also locks both pickers against editing.
                            if (Address != null && Address.ToUpper().Contains(ddlState.Items[i].ToString().ToUpper()))
                            {
                                ddlState.SelectedIndex = i;
                                // Called directly so the district list for the matched state is
                                // built before the loop below searches it.
                                ddlState_SelectedIndexChanged(ddlState, null);
                                ddlState.IsEnabled = false;

                                for (int j = 0; j < ddlDistrict.Items.Count; j++)
                                {
                                    // Unlike the state loop, this one stops at the first district
                                    // whose name appears in the address, so list order decides
                                    // between names that overlap.
                                    if (Address.ToString().ToUpper().Contains(ddlDistrict.Items[j].ToString().ToUpper()))
                                    {
                                        ddlDistrict.SelectedIndex = j;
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

        /// <summary>
        /// Fills the state picker with plain names from the local state table; the record behind a
        /// selection is found again later by its name through GL_STATE_GET.
        /// </summary>
        private void BindState()
        {
            IList<GlobalDatabase.GL_STATE> objData = AppGlobals.GL_STATE_GET_ALL();
            List<string> stateName = new List<string>();
            foreach (var v in objData)
            {
                stateName.Add(v.STATE_NAME);
            }


            ddlState.ItemsSource = stateName;
        }

        /// <summary>
        /// Rebuilds the district list from the selected state's STATE_ID each time the state
        /// changes. Clearing the state to index -1, as the reset after a successful send does,
        /// empties the list.
        /// </summary>
        private void ddlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlState.SelectedIndex != -1)
            {
                // ItemsSource holds the string list built by BindState, so this cast and index
                // line up with the picker's rows.
                string stateName = (string)ddlState.ItemsSource[ddlState.SelectedIndex];
                GlobalDatabase.GL_STATE stateResult = AppGlobals.GL_STATE_GET(stateName);

                IList<GlobalDatabase.GL_STATE_DISTRICT> objData = AppGlobals.GL_STATE_DISTRICT_GET_STATE_ID(stateResult.STATE_ID);

                List<string> districtName = new List<string>();
                foreach (var v in objData)
                {
                    districtName.Add(v.DISTRICT_NAME);
                }

                ddlDistrict.ItemsSource = districtName;
            }
            else
            {
                ddlDistrict.ItemsSource = new List<string>();
            }
        }

        /// <summary>
        /// Opens the map page for plotting. Location permission must be granted first, otherwise
        /// only an alert is shown and nothing else changes.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            var status = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionAsync<LocationPermission>();
            if (status != PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan akses lokasi di App Permissions sebelum meneruskan."), "Ok");
            }
            else
            {
                // Refreshing here also updates App.Latitude and App.Longitude, which are sent as
                // the current position and which the form falls back to after a send.
                await AppGlobals.UpdateLocation();

                // Must be set before the push, since the OnAppearing that follows the return reads
                // it.
                openMap = true;
                double latitud = 0;
                double longitud = 0;

                // A field that is empty or not a number leaves that value at 0 rather than
                // failing.
                double.TryParse(txtLatitude.Text, out latitud);
                double.TryParse(txtLongitude.Text, out longitud);

                vMAP tuktukMap = new vMAP() { latitud = latitud, longitud = longitud, tempat = txtAddress.Text };
                tuktukMap.SetCoordinates();
                await this.Navigation.PushAsync(tuktukMap);
            }
        }

        /// <summary>
        /// Submits the complaint. The checks run in order: connection, then a plotted location,
        /// then the required fields. Each failure shows its own alert and stops. Floor and lot
        /// number are optional.
        /// </summary>
        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            if(CrossConnectivity.Current.IsConnected==false)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }

            if (IsPlotMap == false)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila plot lokasi kejadian pada Dapatkan Koordinat Lokasi Kejadian"), "Ok");
                return;
            }
            // An empty or untouched (null) field, or no state or district picked, is rejected here.
            if (string.IsNullOrEmpty(this.txtAddress.Text) || this.ddlState.SelectedIndex == -1 || this.ddlDistrict.SelectedIndex == -1 || string.IsNullOrEmpty(this.txtComplaint.Text))
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila isikan semua maklumat."), "Ok");
            }
            else
            {
                // This warning is awaited, so the confirmation below appears only after it is
                // dismissed.
                await DisplayAlert(App.App_Name, App.Translate("AwasAduanPalsu"), "Ok");
                // Confirm is not awaited. The handler returns once the dialog is shown, and the
                // send runs later inside OnAction.
                UserDialogs.Instance.Confirm(new ConfirmConfig
                {
                    Message = App.Translate("Anda bersetuju bahawa semua maklumat telah diisi dengan betul."),
                    OkText = App.Translate("Tidak"),
                    CancelText = App.Translate("Ya"),
                    Title = App.App_Name,
                    OnAction = async (confirmed) => {
                        // OkText holds "Tidak" and CancelText holds "Ya", so tapping "Ya" reports
                        // confirmed as false, which is the value that sends; tapping "Tidak" does
                        // nothing.
                        if (confirmed == false)
                        {
                            // The progress dialog is disposed when this block ends, on every path,
                            // including the early return after a failed upload and the catch.
                            using (var dlg = UserDialogs.Instance.Progress(App.Translate("Dalam Proses...")))
                            {
                                string district = "";
                                string stateName = "";

                                if (ddlState.SelectedIndex != -1)
                                {
                                    stateName = (string)ddlState.ItemsSource[ddlState.SelectedIndex];
                                }
                                if (ddlDistrict.SelectedIndex != -1)
                                {
                                    district = (string)ddlDistrict.ItemsSource[ddlDistrict.SelectedIndex];
                                }
                                // The picker text is mapped back to database records. The state
                                // gives the KEYWORD sent as code, and the district, looked up
                                // within that state, gives the DISTRICT_ID sent as ipdID.
                                GlobalDatabase.GL_STATE stateResult = AppGlobals.GL_STATE_GET(stateName);
                                GlobalDatabase.GL_STATE_DISTRICT districtResult = AppGlobals.GL_STATE_DISTRICT_GET(stateResult.STATE_ID, district);

                                dlg.PercentComplete = 20;

                                // Replaced by the service response, whose noaduan becomes the
                                // reference the attachments are uploaded under.
                                GALVONEXResultNo result = new GALVONEXResultNo();
                                // The payload carries the plotted coordinates from the text fields
                                // and the device position from App.Latitude and App.Longitude as
                                // separate fields.
                                var JsonParam = JsonConvert.SerializeObject(new GALVONEXParamsSendAduan()
                                {
                                    platform = App.App_OS,
                                    code = stateResult.KEYWORD,
                                    latitute = txtLatitude.Text,
                                    logitude = txtLongitude.Text,
                                    message = txtComplaint.Text,
                                    address = txtAddress.Text,
                                    memberid = App.USER_INFO.USER_ID,
                                    ipdID = districtResult.DISTRICT_ID,
                                    nolot = txtNoLot.Text,
                                    floor = txtFloor.Text,
                                    latitutecurr=App.Latitude,
                                    logitudecurr = App.Longitude
                                });
                                WebService client = new WebService();

                                try
                                {
                                    // The status is compared with the string "true". A null status
                                    // and any other value both count as failure, and only the
                                    // second shows the server's message.
                                    result = await client.Result<GALVONEXResultNo>(WebService.VSPApiService.sendAduanNew, JsonParam);
                                    if (result.status != null)
                                    {
                                        if (result.status == "true")
                                        {
                                            dlg.PercentComplete = 40;

                                            // Attachments are uploaded only after the complaint
                                            // exists on the server, because the upload needs its
                                            // number.
                                            bool Result = await UploadAtt(result.noaduan);
                                            dlg.PercentComplete = 70;
                                            // A failed upload leaves the form filled. The complaint
                                            // has already been recorded on the server at this
                                            // point, so the user is told its number, not to send
                                            // it again.
                                            if (Result == false)
                                            {
                                                await DisplayAlert(App.App_Name, App.Translate("Aduan telah dihantar tetapi lampiran gagal dimuat naik.") + " " + result.noaduan, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                                return;
                                            }
                                            dlg.PercentComplete = 90;
                                            await DisplayAlert(App.App_Name, App.Translate("Aduan berjaya dihantar."), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));

                                            // The form is cleared only after both the complaint
                                            // and its attachments succeed. The coordinates fall
                                            // back to the device location, the next complaint needs
                                            // its own plot, the fields a plot locked are open again,
                                            // and the attachment list gets a fresh empty collection
                                            // once the sent files are closed.
                                            ddlState.SelectedIndex = -1;
                                            ddlDistrict.ItemsSource = new List<string>();
                                            txtAddress.Text = string.Empty;
                                            IsPlotMap = false;
                                            txtAddress.IsEnabled = ddlState.IsEnabled = ddlDistrict.IsEnabled = true;
                                            foreach (var sent in (IEnumerable<Media>)MyListView.ItemsSource ?? new Media[0]) sent.media?.Dispose();
                                            txtLatitude.Text = App.Latitude;
                                            txtLongitude.Text = App.Longitude;
                                            txtComplaint.Text = string.Empty;
                                            txtFloor.Text = string.Empty;
                                            txtNoLot.Text = string.Empty;
                                            ObservableCollection<Media> Medias = new ObservableCollection<Media>();
                                            this.MyListView.ItemsSource = Medias;
                                            await scrollviewMain.ScrollToAsync(0, 0, false);

                                            dlg.PercentComplete = 100;

                                            // After a full success the shell switches to the first
                                            // tab of its first item.
                                            Shell.Current.CurrentItem = Shell.Current.Items[0].Items[0];
                                        }
                                        else
                                        {
                                            await DisplayAlert(App.App_Name, App.Translate("Aduan gagal dihantar." + result.message), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                        }
                                    }
                                    else
                                    {
                                        await DisplayAlert(App.App_Name, App.Translate("Aduan gagal dihantar.."), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception from the send or the steps after it is shown
                                    // with the prefix SendAduanWS followed by the exception
                                    // message.
                                    await DisplayAlert(App.App_Name, "SendAduanWS" + ex.Message, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                }
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Uploads every attachment in MyListView under the complaint number refNo and reports
        /// success as a bool. No attachments counts as success, so the caller treats a complaint
        /// without files as fully sent.
        /// </summary>
        private async Task<bool> UploadAtt(string refNo)
        {
            // A null source means nothing was ever attached on this page.
            if (MyListView.ItemsSource == null)
            {
                return true;
            }

            IList<Media> medias = new List<Media>();
            // Whenever this page sets ItemsSource, it is an ObservableCollection<Media>, and this
            // cast relies on that.
            ObservableCollection<Media> Attachments = (ObservableCollection<Media>)MyListView.ItemsSource;
            if (Attachments.Count == 0)
            {
                return true;
            }

            int i = 0;
            foreach (var a in Attachments)
            {
                i += 1;
                // The timestamp is shared by every file in the same second, so the counter i is
                // what keeps the names apart within one upload.
                string newName = App.GLOBAL_INFO.LOGIN_NAME + '_' + DateTime.Now.ToString("yyyyMMddHHmmss");
                // Only the extension of the picked name is kept, for example "jpeg" of
                // "IMG_0001.jpeg"; a name without one gives an empty extension.
                string extensionFile = '_' + "comp" + i + '.' + Path.GetExtension(a.name).TrimStart('.');
                // For example, with three attachments the third, say "clip.mp4", is sent as the
                // login name, an underscore, the yyyyMMddHHmmss time, then "_comp3.mp4"; the
                // picked name itself is not sent.
                string fileName = newName + extensionFile;
                // The copies refer to the same stream and cached path as the listed items and
                // differ only in name, so the list the user sees keeps the picked names.
                medias.Add(new Media
                {
                    media = a.media,
                    name = fileName,
                    contexttype = a.contexttype,
                    filelocation = a.filelocation
                });
            }
            //Upload Media
            GALVONEXResult resultFile = new GALVONEXResult();

            WebService clientFile = new WebService();

            try
            {
                // The upload call is chosen by how attachments were stored: on Android they carry
                // an open stream in media, and elsewhere a cache file path in filelocation.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    resultFile = await clientFile.Upload<GALVONEXResult>(WebService.VSPApiService.uploadMediaNew, refNo, medias);
                }
                else
                {
                    resultFile = await clientFile.UploadiOS<GALVONEXResult>(WebService.VSPApiService.uploadMediaNew, refNo, medias);
                }

                // Any status but "true", null included, returns false.
                if (resultFile.status != null)
                {
                    if (resultFile.status == "true")
                    {
                        return true;
                    }
                    else
                    {
                        return false;

                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The full exception text is shown, and the method then falls through to return
                // false, so the caller also shows its partial-success alert.
                await DisplayAlert(App.App_Name, "SendAttWS-" + ex.ToString(), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
            }

            return false;
        }
        /// <summary>
        /// The returned file is not used here, because PickAndShow adds it to the list itself.
        /// </summary>
        private async void btnUpload_Clicked(object sender, EventArgs e)
        {
            var result = await PickAndShow(PickOptions.Default);
        }

        /// <summary>
        /// Lets the user pick any file and appends it to the attachment list, returning the picked
        /// file, or null when nothing is added. A one-time disclosure, remembered in the local
        /// permission table under "GALLERY", comes before the first pick.
        /// </summary>
        private async Task<FileResult> PickAndShow(PickOptions options)
        {
            if (AppGlobals.GL_CHECK_PERMISSION_GET_COUNT("GALLERY") == 0)
            {
                // ConfirmAsync returns true for its OK button, which here is labeled DENY, so true
                // means refusal and false means acceptance.
                bool response = await UserDialogs.Instance.ConfirmAsync("VSP needs to allow user to submit image and video to the Northbrook Authority as a proof of evidence when submitting a request for police service.\n \nVSP perlu membenarkan pengguna menyerahkan imej dan video kepada Northbrook Authority sebagai bukti semasa mengemukakan permintaan perkhidmatan polis.", "Permission Required / Kebenaran Diperlukan", "DENY / MENAFIKAN", "ACCEPT / TERIMA");
                if (response == false)
                {
                    // Acceptance is stored, so later picks skip the disclosure; refusal stores
                    // nothing, so the disclosure shows again next time.
                    AppGlobals.GL_CHECK_PERMISSION_SAVE(new GlobalDatabase.GL_CHECK_PERMISSION()
                    {
                        PERMISSION_NAME = "GALLERY",
                        ACCEPTANCE = true
                    });
                }
                else
                {
                    return null;
                }
            }

            try
            {
                // PickAsync returns null when the user cancels, which falls through to return null
                // with the list unchanged.
                var result = await FilePicker.PickAsync(options);
                if (result != null)
                {
                    Media att = new Media();
                    att.name = result.FileName;
                    att.contexttype = result.ContentType;

                    var stream = await result.OpenReadAsync();
                    // On Android the opened stream is kept in media for the later upload, and it
                    // is closed when its row is deleted or after a successful send. The as cast
                    // gives null for a stream that is not a FileStream.
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        att.media = stream as FileStream;
                    }
                    else
                    {
                        // Elsewhere the file is copied into the cache directory under its picked
                        // name, and only that path is kept.
                        string localAppData = Xamarin.Essentials.FileSystem.CacheDirectory;
                        string tempFile = Path.Combine(localAppData, result?.FileName);
                        // Create truncates a file left with the same name, and the picked stream
                        // is closed once copied.
                        using (stream)
                        using (var fileStream = new FileStream(tempFile, FileMode.Create))
                        {
                            await stream.CopyToAsync(fileStream);
                        }

                        att.filelocation = tempFile;
                    }

                    ObservableCollection<Media> Attachments;
                    // The first attachment creates the collection, and later ones are appended to
                    // the same instance, which the bound list observes.
                    if (MyListView.ItemsSource == null)
                    {
                        Attachments = new ObservableCollection<Media>();
                        Attachments.Add(att);
                    }
                    else
                    {
                        Attachments = (ObservableCollection<Media>)MyListView.ItemsSource;
                        // Files are told apart by picked name only: a second file with the same
                        // name is refused with an alert, and null is returned.
                        if ((from x in Attachments where x.name == result.FileName select x).Count() > 0)
                        {
                            await DisplayAlert(App.App_Name, App.Translate("Nama fail wujud!"), "Ok");
                            return null;
                        }

                        Attachments.Add(att);
                    }

                    MyListView.ItemsSource = Attachments;
                }

                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return null;
        }

        private async void btnCapture_Clicked(object sender, EventArgs e)
        {
            await TakePhotoAsync();
        }
        /// <summary>
        /// Takes a photo with the camera and adds it through LoadPhotoAsync. Camera permission is
        /// requested first, and a refusal only shows an alert. Device and permission errors get
        /// their own alerts, while other exceptions are only logged.
        /// </summary>
        async Task TakePhotoAsync()
        {
            var status = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionAsync<CameraPermission>();
            if (status != PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan Camera di App Permissions sebelum meneruskan."), "Ok");
            }
            else
            {
                try
                {
                    // A canceled capture returns null, which LoadPhotoAsync handles by only
                    // clearing PhotoPath.
                    var photo = await MediaPicker.CapturePhotoAsync();
                    await LoadPhotoAsync(photo);
                    Console.WriteLine($"CapturePhotoAsync COMPLETED: {PhotoPath}");
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    // Feature is not supported on the device
                    await DisplayAlert(App.App_Name, App.Translate("Kamera tidak disokong pada peranti ini."), "Ok");
                }
                catch (PermissionException pEx)
                {
                    // Permissions not granted
                    await DisplayAlert(App.App_Name, App.Translate("Sila benarkan Camera di App Permissions sebelum meneruskan."), "Ok");
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"CapturePhotoAsync THREW: {ex.Message}");
                }
            }            
        }

        /// <summary>
        /// Adds a captured photo to the attachment list in the same storage form as PickAndShow: an
        /// open stream on Android, a cached copy elsewhere.
        /// </summary>
        async Task LoadPhotoAsync(FileResult photo)
        {
            // canceled
            if (photo == null)
            {
                PhotoPath = null;
                return;
            }
            // save the file into local storage
            Media att = new Media();
            att.name = photo.FileName;
            att.contexttype = photo.ContentType;

            string localAppData = Xamarin.Essentials.FileSystem.CacheDirectory;
            // newFile and the tempFile below are the same cache path; newFile is the one PhotoPath
            // records.
            var newFile = Path.Combine(localAppData, photo.FileName);


            var stream = await photo.OpenReadAsync();
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                att.media = stream as FileStream;
            }
            else
            {
                // A null or Stream.Null stream skips the copy, so the attachment is added with
                // neither media nor filelocation set.
                if (stream != null && stream != Stream.Null)
                {
                    string tempFile = Path.Combine(localAppData, photo?.FileName);
                    using (stream)
                    using (var fileStream = new FileStream(tempFile, FileMode.Create))
                    {
                        await stream.CopyToAsync(fileStream);
                    }

                    att.filelocation = tempFile;
                }
            }

            ObservableCollection<Media> atts;
            if (MyListView.ItemsSource == null)
            {
                atts = new ObservableCollection<Media>();
                atts.Add(att);
            }
            else
            {
                atts = (ObservableCollection<Media>)MyListView.ItemsSource;

                if ((from x in atts where x.name == photo.FileName select x).Count() > 0)
                {
                    await DisplayAlert(App.App_Name, App.Translate("Nama fail wujud!"), "Ok");
                }

                atts.Add(att);
            }

            MyListView.ItemsSource = atts;
            // PhotoPath is set on Android too, even though no file is written at that path there.
            PhotoPath = newFile;
        }

        private async void btnCaptureVideo_Clicked(object sender, EventArgs e)
        {
            await TakeVideosync();
        }

        /// <summary>
        /// Records a video and adds it through LoadVideoAsync. Camera and microphone permissions
        /// must both be granted and are requested in that order; the first refusal shows its alert
        /// and returns before the second request is made.
        /// </summary>
        async Task TakeVideosync()
        {
            var status = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionAsync<CameraPermission>();
            if (status != PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan Camera di App Permissions sebelum meneruskan."), "Ok");
                return;
            }

            var status2 = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionAsync<MicrophonePermission>();
            if (status2 != PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan Microphone di App Permissions sebelum meneruskan."), "Ok");
                return;
            }

            try
            {
                // A canceled recording returns null, which LoadVideoAsync handles by only clearing
                // VideoPath.
                var video = await MediaPicker.CaptureVideoAsync();
                await LoadVideoAsync(video);
                Console.WriteLine($"CaptureVideoAsync COMPLETED: {VideoPath}");
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Feature is not supported on the device
                await DisplayAlert(App.App_Name, App.Translate("Kamera tidak disokong pada peranti ini."), "Ok");
            }
            catch (PermissionException pEx)
            {
                // Permissions not granted
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan Camera di App Permissions sebelum meneruskan."), "Ok");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"CaptureVideoAsync THREW: {ex.Message}");
            }
        }

        /// <summary>
        /// Follows the same storage rules as LoadPhotoAsync, but without its check for a null or
        /// empty stream on the non-Android path.
        /// </summary>
        async Task LoadVideoAsync(FileResult video)
        {
            // canceled
            if (video == null)
            {
                VideoPath = null;
                return;
            }
            Media att = new Media();
            att.name = video.FileName;
            att.contexttype = video.ContentType;

            string localAppData = Xamarin.Essentials.FileSystem.CacheDirectory;
            // save the file into local storage
            var newFile = Path.Combine(localAppData, video.FileName);


            var stream = await video.OpenReadAsync();
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                att.media = stream as FileStream;
            }
            else
            {
                string tempFile = Path.Combine(localAppData, video?.FileName);
                using (stream)
                using (var fileStream = new FileStream(tempFile, FileMode.Create))
                {
                    await stream.CopyToAsync(fileStream);
                }

                att.filelocation = tempFile;
            }


            ObservableCollection<Media> atts;
            if (MyListView.ItemsSource == null)
            {
                atts = new ObservableCollection<Media>();
                atts.Add(att);
            }
            else
            {
                atts = (ObservableCollection<Media>)MyListView.ItemsSource;

                if ((from x in atts where x.name == video.FileName select x).Count() > 0)
                {
                    await DisplayAlert(App.App_Name, App.Translate("Nama fail wujud!"), "Ok");
                }

                atts.Add(att);
            }

            MyListView.ItemsSource = atts;
            VideoPath = newFile;
        }

        /// <summary>
        /// Deletes the attachment on the tapped row once the user confirms.
        /// </summary>
        async void btnDelete_Clicked(object sender, EventArgs e)
        {
            // DisplayAlert returns true for its accept button, here labeled with the "No" text, so
            // false means the user tapped "Yes".
            if (await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.RecordConfirmDelete), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageNo), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageYes)) == false)
            {
                Media dlCmp = (Media)((Button)sender).BindingContext;
                ObservableCollection<Media> Attachments;
                if (MyListView.ItemsSource == null)
                {
                    Attachments = new ObservableCollection<Media>();
                }
                else
                {
                    Attachments = (ObservableCollection<Media>)MyListView.ItemsSource;
                }

                // Removal is by the Media instance bound to the tapped row's button, whose open
                // stream is closed with it.
                Attachments.Remove(dlCmp);
                dlCmp.media?.Dispose();
                MyListView.ItemsSource = Attachments;


                await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.RecordDeleteSuccess), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));

            }
        }

        async void btnDownload_Clicked(object sender, EventArgs e)
        {
            // Reads the whole attachment stream from its start into memory, then writes it to
            // local storage under the attachment's name, replacing any existing file. Only
            // attachments that hold a stream in media can be opened this way.
            Media att = (Media)((Button)sender).BindingContext;
            try
            {
                // ReplaceExisting overwrites a same-named file left in local storage by an earlier
                // open of an attachment.
                var newFile = await PCLStorage.FileSystem.Current.LocalStorage.CreateFileAsync(att.name, PCLStorage.CreationCollisionOption.ReplaceExisting);

                // The buffer is sized from the stream's full Length, and Position is reset to 0 so
                // that a stream left at its end by an earlier read still copies from the start.
                byte[] bytes = new byte[att.media.Length];
                att.media.Position = 0;
                att.media.Read(bytes, 0, bytes.Length);
                MemoryStream inputStream = new MemoryStream(bytes);

                using (var stream = await newFile.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                {
                    // WriteTo copies the whole in-memory buffer into the new file, and the file is
                    // closed before the launcher hands it to another app.
                    inputStream.WriteTo(stream);
                }

                // to open the saved file externally use launcher
                await Xamarin.Essentials.Launcher.OpenAsync(new OpenFileRequest
                {
                    File = new ReadOnlyFile(newFile.Path)
                });
            }
            catch (Exception exx)
            {
                // A failure here, such as an attachment with no stream, is only written to the
                // console, and the user sees nothing.
                Console.WriteLine(exx.Message);
            }
        }
    }
}
