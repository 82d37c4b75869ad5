/*
 * Builds a request form with a date range, address, state, district and coordinates, plus a list
 * of attached files, and posts it to a web service. The constructor fills the state picker and
 * preselects the user's stored state, district, address and coordinates. The map button sets
 * openMap and pushes a modal map page, so OnAppearing on return reverse-geocodes App.LatitudeMap
 * and App.LongitudeMap into the fields. Attachments live in one ObservableCollection<Media> kept
 * as MyListView.ItemsSource, which the pick, capture, delete, download and upload methods all read
 * and replace. Submitting validates the form, asks for confirmation, posts JSON, then uploads the
 * attachments under the number the server returns.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using PCLStorage;
using System.IO;
using Plugin.Permissions;
using Newtonsoft.Json;
using Xamarin.Forms.Maps;
using MivaRio.ViewModels;
using static MivaRio.GlobalDatabase;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections;
using System.Threading.Tasks;
using Plugin.Connectivity;
using PermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;
using FileSystem = Xamarin.Essentials.FileSystem;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vItem : ContentPage
    {
        /// <summary>
        /// Set by Button_Clicked_1 just before the map page is pushed and cleared by OnAppearing
        /// once the picked point is handled, so the lookup runs once per map visit; while offline
        /// it stays set and the next appearance tries again.
        /// </summary>
        public bool openMap { get; set; }
        /// <summary>
        /// Set to true by OnAppearing once a map point has been written into the form.
        /// </summary>
        public bool IsPlotMap { get; set; }
        public vItem()
        {
            InitializeComponent();
            // BindState must run before the preselection below, because the loops search
            // ddlState.Items.
            BindState();
            //Get User Data
            txtAddress.Text = App.USER_INFO.ADDRESS.ToString();

            // A code that fails to parse leaves 0; DISTRICT_CODE is the value used for the
            // district lookup below.
            int STATE_CODE = 0; int.TryParse(App.USER_INFO.STATE_CODE, out STATE_CODE);
            int DISTRICT_CODE = 0; int.TryParse(App.USER_INFO.DISTRICT_CODE, out DISTRICT_CODE);

            GL_STATE stat = AppGlobals.GL_STATE_GET_CODE(App.USER_INFO.STATE_CODE);
            if (stat != null)
            {
                // Names are compared as strings and the loop does not break, so if a name appeared
                // twice the later index would stay selected.
                for (int i = 0; i < ddlState.Items.Count; i++)
                {
                    if (ddlState.Items[i] == stat.STATE_NAME)
                    {
                        ddlState.SelectedIndex = i;
                    }
                }
                // Called directly so ddlDistrict is filled from the chosen state before its items
                // are searched; with no state match SelectedIndex stays -1 and the handler gives
                // the district picker an empty list.
                ddlState_SelectedIndexChanged(ddlState, null);

                // Looks up the district by the state's id and the integer district code; a null
                // result leaves no district selected.
                GL_STATE_DISTRICT dis = AppGlobals.GL_STATE_DISTRICT_GET(stat.STATE_ID, DISTRICT_CODE);
                if (dis != null)
                {
                    for (int j = 0; j < ddlDistrict.Items.Count; j++)
                    {
                        if (ddlDistrict.Items[j] == dis.DISTRICT_NAME)
                        {
                            ddlDistrict.SelectedIndex = j;
                        }
                    }
                }
            }
            // Coordinates are copied as the stored strings, without parsing.
            txtLatitude.Text = App.USER_INFO.LAT;
            txtLongitude.Text = App.USER_INFO.LNG;
        }
        protected override async void OnAppearing()
        {
            // The inner if is the single statement of the outer one, so both conditions must hold;
            // offline, nothing below runs, openMap stays true, and base.OnAppearing still runs.
            if(CrossConnectivity.Current.IsConnected)
            if (openMap)
            {
                // A latitude of exactly zero is taken as no point picked: the fields keep their
                // values, but openMap is still cleared.
                if(App.LatitudeMap != 0)
                {
                  
                        Geocoder geoCoder1 = new Geocoder();

                        Position position1 = new Position(App.LatitudeMap, App.LongitudeMap);
                        // A failed lookup keeps the picked point with no address.
                        string Fulladdress = null;
                        try
                        {
                            // FirstOrDefault takes the first candidate, or null when the geocoder
                            // returns none, which has the same effect as a failed lookup.
                            IEnumerable<string> possibleAddresses = await geoCoder1.GetAddressesForPositionAsync(position1);
                            Fulladdress = possibleAddresses.FirstOrDefault();
                        }
                        catch (Exception ex)
                        {

                        }

                        // Coordinates are written with default double formatting; the address
                        // field takes the lookup result even when it is null.
                        txtLatitude.Text = App.LatitudeMap.ToString();
                        txtLongitude.Text = App.LongitudeMap.ToString();
                        txtAddress.Text = Fulladdress;


                        // The outer loop has no break, so every state whose name appears in the
                        // address re-selects and rebuilds the districts, and the last match in
                        // picker order wins. Example: with states ordered "AB" then "A" and an
                        // address containing "AB", both match and "A" ends up selected.
                        for (int j = 0; j < ddlState.Items.Count; j++)
                        {

                            // Matches the state by case-insensitive substring of the geocoded
                            // address; with no address no state matches.
                            if (Fulladdress != null && Fulladdress.ToUpper().Contains(ddlState.Items[j].ToString().ToUpper()))
                            {
                                ddlState.SelectedIndex = j;
                                // Rebuilds ddlDistrict for this state before the district search;
                                // without it the search would run over the previous state's
                                // districts.
                                ddlState_SelectedIndexChanged(ddlState, null);
                                
                                
                                // Here the first district whose name appears in the address is
                                // taken, and the break stops further matches.
                                for (int i = 0; i < ddlDistrict.Items.Count; i++)
                                {
                                    if (Fulladdress.ToString().ToUpper().Contains(ddlDistrict.Items[i].ToString().ToUpper()))
                                    {
                                        ddlDistrict.SelectedIndex = i;
                                        break;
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

        private void BindState()
        {
            // Picker entries are state names in the order GL_STATE_GET_ALL returns them, so one
            // index into ddlState.ItemsSource and ddlState.Items refers to the same state.
            IList<GL_STATE> list = AppGlobals.GL_STATE_GET_ALL();
            List<string> source = new List<string>();
            foreach (GL_STATE item in list)
            {
                source.Add(item.STATE_NAME);
            }

            ddlState.ItemsSource = source;
        }
        private void ddlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Turns the selected state name back into its record via GL_STATE_GET and lists that
            // state's district names in returned order.
            if (ddlState.SelectedIndex != -1)
            {
                GL_STATE sta = AppGlobals.GL_STATE_GET((string)ddlState.ItemsSource[ddlState.SelectedIndex]);
                IList<GL_STATE_DISTRICT> list = AppGlobals.GL_STATE_DISTRICT_GET_STATE_ID(sta.STATE_ID);
                List<string> source = new List<string>();
                foreach (GL_STATE_DISTRICT item in list)
                {
                    source.Add(item.DISTRICT_NAME);
                }

                // Replacing ItemsSource replaces the district choices, so callers that want a
                // district selected must pick it after this call.
                ddlDistrict.ItemsSource = source;
            }
            else
            {
                ddlDistrict.ItemsSource = new List<string>();
            }
        }
        
        private async void Button_Clicked(object sender, EventArgs e)
        {
            // Checks run in order, and the first failure shows its alert and stops: connectivity,
            // then an empty address string or a missing state or district, then a start date
            // before today, then a start date after the end date. A start and end on the same day
            // passes.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
            }
            else if (txtAddress.Text == "" || ddlState.SelectedIndex == -1 || ddlDistrict.SelectedIndex == -1)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila isikan semua maklumat."), "Ok");
            }
            else if (dpStart.Date < DateTime.Today.Date)
            {
                await DisplayAlert(App.App_Name, App.Translate("Tarikh pergi mesti lebih daripada hari ini"), "Ok");
            }
            else if (dpStart.Date > dpEnd.Date)
            {
                await DisplayAlert(App.App_Name, App.Translate("Tarikh pulang mesti lebih daripada Tarikh pergi"), "Ok");
            }
            else
            {
                // The OkText slot holds "Tidak" and the CancelText slot holds "Ya"; OnAction
                // receives false for the cancel-slot button, and only that case submits.
                UserDialogs.Instance.Confirm(new ConfirmConfig
                {

                    Message = App.Translate("Anda bersetuju bahawa semua maklumat telah diisi dengan betul."),
                    OkText = App.Translate("Tidak"),
                    CancelText = App.Translate("Ya"),
                    Title = App.App_Name,
                    OnAction = async (confirmed) =>
                    {
                        if (confirmed == false)
                        {
                            // The using block disposes the progress dialog whether the request
                            // succeeds, fails or throws, since every exception is caught inside
                            // it.
                            using (var dlg = UserDialogs.Instance.Progress(App.Translate("Dalam Proses...")))
                            {
                                //Get Value
                                string state_value = "";
                                string district_value = "";
                                // The pickers are read again inside the callback; the -1 checks
                                // leave an empty string if a picker lost its selection after
                                // validation.
                                if (ddlState.SelectedIndex != -1)
                                {
                                    state_value = (string)ddlState.ItemsSource[ddlState.SelectedIndex];
                                }
                                if (ddlDistrict.SelectedIndex != -1)
                                {
                                    district_value = (string)ddlDistrict.ItemsSource[ddlDistrict.SelectedIndex];
                                }

                                dlg.PercentComplete = 20;
                                //Send Data
                                GL_STATE stat = AppGlobals.GL_STATE_GET(state_value);
                                GL_STATE_DISTRICT dis = AppGlobals.GL_STATE_DISTRICT_GET(stat.STATE_ID, district_value);

                                GALVONEXResultNo resultno = new GALVONEXResultNo();
                                GALVONEXParamsSendBalikKampung reqPost = new GALVONEXParamsSendBalikKampung();
                                reqPost.os = App.App_OS;
                                reqPost.code = stat.KEYWORD;
                                // message joins both dates as day/month/year with " - " between
                                // them, then a space and the address text.
                                reqPost.message = dpStart.Date.ToString("dd/MM/yyyy") + " - " + dpEnd.Date.ToString("dd/MM/yyyy") + " " + txtAddress.Text;
                                reqPost.memberid = App.USER_INFO.USER_ID;
                                reqPost.dateFrom = dpStart.Date;
                                reqPost.dateTo = dpEnd.Date;
                                reqPost.ipdID = dis.DISTRICT_ID;
                                // Two coordinate pairs are sent: App.Latitude and App.Longitude,
                                // and the text-field values as strings, which hold either the
                                // stored profile values or a map pick.
                                reqPost.latitutecurr = App.Latitude;
                                reqPost.logitudecurr = App.Longitude;

                                reqPost.latitute = txtLatitude.Text;
                                reqPost.logitude = txtLongitude.Text;

                                // Serialized with Json.NET default settings, so property names go
                                // out as declared on the request type.
                                string requestBody = JsonConvert.SerializeObject(reqPost);
                                WebService ws = new WebService();
                                try
                                {
                                    dlg.PercentComplete = 40;
                                    // The percent steps 20, 40, 60 and 100 mark reading the
                                    // fields, sending, uploading and done.
                                    resultno = await ws.Result<GALVONEXResultNo>(WebService.VSPApiService.sendBalikKgNew, requestBody);
                                    // Only the exact string "true" counts as success; a null
                                    // status and any other value lead to the failure alerts.
                                    if (resultno.status != null)
                                    {
                                        if (resultno.status == "true")
                                        {
                                            dlg.PercentComplete = 60;
                                            // The number the server returned is the reference the
                                            // attachments are uploaded under; UploadAtt also
                                            // returns true when there is no list to upload.
                                            bool uploadresult = await UploadAtt(resultno.noaduan);
                                            dlg.PercentComplete = 100;
                                            // If the upload fails the request still exists on the
                                            // server, so the form is not reset and the user is told
                                            // its number, not to send it again.
                                            if (uploadresult)
                                            {

                                                await DisplayAlert(App.App_Name, App.Translate("No. Permohonan berjaya diserahkan. "), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                                // Resets address, state and district from the
                                                // profile the same way the constructor does; the
                                                // coordinate fields keep their current text.
                                                txtAddress.Text = App.USER_INFO.ADDRESS.ToString();

                                                int STATE_CODE = 0; int.TryParse(App.USER_INFO.STATE_CODE, out STATE_CODE);
                                                int DISTRICT_CODE = 0; int.TryParse(App.USER_INFO.DISTRICT_CODE, out DISTRICT_CODE);

                                                GL_STATE stat2 = AppGlobals.GL_STATE_GET_CODE(App.USER_INFO.STATE_CODE);
                                                if (stat2 != null)
                                                {
                                                    for (int j = 0; j < ddlState.Items.Count; j++)
                                                    {
                                                        if (ddlState.Items[j] == stat2.STATE_NAME)
                                                        {
                                                            ddlState.SelectedIndex = j;
                                                        }
                                                    }
                                                    ddlState_SelectedIndexChanged(ddlState, null);

                                                    // The same integer district-code lookup as in the
                                                    // constructor.
                                                    GL_STATE_DISTRICT dis2 = AppGlobals.GL_STATE_DISTRICT_GET(stat2.STATE_ID, DISTRICT_CODE);
                                                    if (dis2 != null)
                                                    {
                                                        for (int k = 0; k < ddlDistrict.Items.Count; k++)
                                                        {
                                                            if (ddlDistrict.Items[k] == dis2.DISTRICT_NAME)
                                                            {
                                                                ddlDistrict.SelectedIndex = k;
                                                            }
                                                        }
                                                    }
                                                }
                                                // A fresh empty collection drops all sent
                                                // attachments from the list, their streams closed.
                                                foreach (var sent in (IEnumerable<Media>)MyListView.ItemsSource ?? new Media[0]) sent.media?.Dispose();
                                                ObservableCollection<Media> items = new ObservableCollection<Media>();
                                                MyListView.ItemsSource = items;
                                                // Goes to the first tab of the first shell item
                                                // after a full success; on failure the form keeps
                                                // its data.
                                                Shell.Current.CurrentItem = Shell.Current.Items[0].Items[0];
                                            }
                                            else
                                            {
                                                await DisplayAlert(App.App_Name, App.Translate("Permohonan telah diserahkan tetapi lampiran gagal dimuat naik.") + " " + resultno.noaduan, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                            }
                                        }
                                        else
                                        {
                                            await DisplayAlert(App.App_Name, App.Translate("Permohonan gagal diserahkan." + resultno.message), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                        }
                                    }
                                    else
                                    {
                                        await DisplayAlert(App.App_Name, App.Translate("Permohonan gagal diserahkan."), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                    }


                                }
                                catch (Exception exc)
                                {
                                    // Exceptions from the send show their message, and the
                                    // progress dialog closes as the using block exits.
                                    await DisplayAlert(App.App_Name, exc.Message, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                                }
                            }
                        }
                    }
                });

            }
        }



        private async Task<bool> UploadAtt(string refNo)
        {

            // With no list there are no attachments, and the method reports success without a
            // call; a list that exists but is empty still goes through the upload call.
            if (MyListView.ItemsSource != null)
            {
                IList<Media> nativeFilesCollection = new List<Media>();
                // The cast holds for the lists this class builds, because each assignment to
                // MyListView.ItemsSource here is an ObservableCollection<Media>.
                ObservableCollection<Media> items = (ObservableCollection<Media>)MyListView.ItemsSource;
                int i = 0;
                foreach(Media item in items)
                {
                    // i counts from 1, so names end in home1, home2 and so on in list order.
                    i = i + 1;
                    // Every file in one call gets about the same stamp; the running index i keeps
                    // names apart.
                    string nativefile = App.GLOBAL_INFO.LOGIN_NAME + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    // Only the extension of the picked name is kept, for example "abc_2024050114
                    // 3005_home2.jpg" without the space.
                    string nativefilename = nativefile + "_home" + i.ToString() + "." + Path.GetExtension(item.name).TrimStart('.');
                    
                    // Each copy shares the original's stream and cache path, and only the name
                    // changes, so the entries shown in the list keep their picked names.
                    nativeFilesCollection.Add(new Media
                    {
                        media = item.media,
                        name = nativefilename,
                        contexttype = item.contexttype,
                        filelocation = item.filelocation
                    });

                }

                GALVONEXResult resultno = new GALVONEXResult();
                WebService ws = new WebService();

                try
                {
                    // Android entries carry an open stream in media and other platforms a cached
                    // file path in filelocation; the two upload calls follow the same split.
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        resultno = await ws.Upload<GALVONEXResult>(WebService.VSPApiService.uploadMediaNew, refNo, nativeFilesCollection);
                    }
                    else
                    {
                        resultno = await ws.UploadiOS<GALVONEXResult>(WebService.VSPApiService.uploadMediaNew, refNo, nativeFilesCollection);
                    }

                    // As with the request, only the string "true" counts; a null status or any
                    // other value returns false.
                    if (resultno.status != null)
                    {
                        if (resultno.status == "true")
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
                catch (Exception exc)
                {
                    // The exception's message is shown here, then control falls through to return
                    // false, so the caller also shows its partial-success alert.
                    await DisplayAlert(App.App_Name, exc.Message, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
                }

                return false;
            }

            return true;
        }

        private async void btnUpload_Clicked(object sender, EventArgs e)
        {
            var result = await this.PickAndShow(PickOptions.Default);

        }

        private async Task<FileResult> PickAndShow(PickOptions options)
        {
            // The consent prompt appears only while no GALLERY record is stored. Accepting saves
            // one, so later picks go straight to the file picker; declining returns null, and the
            // prompt comes back next time.
            if (AppGlobals.GL_CHECK_PERMISSION_GET_COUNT("GALLERY") == 0)
            {

                // ConfirmAsync returns true for its OK button, which here carries the DENY label,
                // so a false result means the user chose ACCEPT.
                bool responseConfirm = await UserDialogs.Instance.ConfirmAsync("VSP needs to allow user to submit image and video to Northwind Authority as a proof of evidence when submitting a request for police service.\n \nVSP perlu membenarkan pengguna menyerahkan imej dan video kepada Northwind Authority sebagai bukti semasa mengemukakan permintaan perkhidmatan polis.", "Permission Required / Kebenaran Diperlukan", "DENY / MENAFIKAN", "ACCEPT / TERIMA");
                if (!responseConfirm)
                {

                    GL_CHECK_PERMISSION chekPerm = new GL_CHECK_PERMISSION();
                    chekPerm.PERMISSION_NAME = "GALLERY";
                    chekPerm.ACCEPTANCE = true;
                    AppGlobals.GL_CHECK_PERMISSION_SAVE(chekPerm);
                }
                else
                {
                    return null;
                }
            }


            try
            {
                // PickAsync gives null when the user cancels, and that null is returned without
                // touching the list.
                var result = await FilePicker.PickAsync(options);
                if (result != null)
                {
                    Media att = new Media();
                    att.name = result.FileName;
                    att.contexttype = result.ContentType;

                    Stream getImgByteArray = await result.OpenReadAsync();
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        // as yields null when the platform stream is not a FileStream, leaving
                        // media null.
                        att.media = getImgByteArray as FileStream;
                    }
                    else
                    {
                        // The copy lands in the cache directory under the picked file name, so a
                        // later file with the same name is written to the same path.
                        string tempFile = Path.Combine(FileSystem.CacheDirectory, result?.FileName);
                        // Create truncates an older, longer file, and the picked stream is closed
                        // once copied.
                        using (getImgByteArray)
                        using (var fileStream = new FileStream(tempFile, FileMode.Create))
                        {
                            await getImgByteArray.CopyToAsync(fileStream);
                        }
                        att.filelocation = tempFile;
                    }


                    ObservableCollection<Media> items;
                    if (MyListView.ItemsSource == null)
                    {
                        items = new ObservableCollection<Media>();
                        items.Add(att);
                    }
                    else
                    {
                        items = (ObservableCollection<Media>)MyListView.ItemsSource;

                        // A file whose name is already in the list is refused and not added; the
                        // comparison is an exact, case-sensitive string match.
                        if (items.Where(x => x.name == result.FileName).Count() > 0)
                        {
                            await DisplayAlert(App.App_Name, App.Translate("Nama fail wujud!"), "Ok");
                            return null;
                        }
                        items.Add(att);
                    }
                    // Reassigning matters when a new collection was created; for an existing one
                    // it is the same instance.
                    MyListView.ItemsSource = items;
                }

                return result;
            }
            catch (Exception ex)
            {
                // The user canceled or something went wrong
                Console.WriteLine(ex.Message);
            }

            // Reached after an exception, which was only written to the console.
            return null;
        }

        private async void btnCapture_Clicked(object sender, EventArgs e)
        {
            if (MyListView.ItemsSource != null)
            {
                var items = (ObservableCollection<Media>)MyListView.ItemsSource;
                // The limit counts every list entry, picked files and videos included, and is
                // checked only before a photo capture: with, say, two files and one video already
                // listed, no photo is taken.
                if (items.Count >= 3)
                {
                    await DisplayAlert(App.App_Name, App.Translate("Hanya 3 gambar sahaja yang dibenarkan untuk muat naik."), "Ok");
                    return;
                }
            }


            await TakePhotoAsync();
        }
        /// <summary>
        /// Cache path of the last captured photo, or null after a cancel; here it is only written
        /// to the console.
        /// </summary>
        string PhotoPath = "";
        async Task TakePhotoAsync()
        {
            // The camera permission is requested through Plugin.Permissions before MediaPicker
            // runs; any result other than Granted stops with an alert.
            PermissionStatus status = await CrossPermissions.Current.RequestPermissionAsync<Plugin.Permissions.CameraPermission>();

            if (status != PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan Camera di App Permissions sebelum meneruskan."), "Ok");
                return;
            }
            try
            {
                // CapturePhotoAsync yields null when the user cancels, which LoadPhotoAsync
                // handles.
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
                // Other failures are only logged, so the user sees no message.
                Console.WriteLine($"CapturePhotoAsync THREW: {ex.Message}");
            }
        }
        async Task LoadPhotoAsync(FileResult photo)
        {
            // canceled
            if (photo == null)
            {
                PhotoPath = null;
                return;
            }
            Media att = new Media();
            att.name = photo.FileName;
            att.contexttype = photo.ContentType;
            // newFile is the same cache path the non-Android copy writes to, and it ends up in
            // PhotoPath.
            var newFile = Path.Combine(FileSystem.CacheDirectory, photo.FileName);

            var getImgByteArray = await photo.OpenReadAsync();
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                att.media = getImgByteArray as FileStream;
            }
            else
            {
                // A null stream or Stream.Null skips the copy, so the entry is added without a
                // filelocation.
                if (getImgByteArray != null && getImgByteArray != System.IO.Stream.Null)
                {
                    string tempFile = Path.Combine(FileSystem.CacheDirectory, photo?.FileName);
                    using (getImgByteArray)
                    using (var fileStream = new FileStream(tempFile, FileMode.Create))
                    {
                        await getImgByteArray.CopyToAsync(fileStream);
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

                if (atts.Where(x => x.name == photo.FileName).Count() > 0)
                {
                    await DisplayAlert(App.App_Name, App.Translate("Nama fail wujud!"), "Ok");
                }
                atts.Add(att);
            }
            MyListView.ItemsSource = atts;

            PhotoPath = newFile;
        }
        /// <summary>
        /// Cache path of the last recorded video, or null after a cancel, used like PhotoPath.
        /// </summary>
        string VideoPath = "";
        private async void btnCaptureVideo_Clicked(object sender, EventArgs e)
        {
            await TakeVideosync();
        }

        async Task TakeVideosync()
        {
            // Camera and then microphone permission are requested in that order; denial of either
            // stops before recording.
            PermissionStatus status = await CrossPermissions.Current.RequestPermissionAsync<Plugin.Permissions.CameraPermission>();

            if (status != PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan Camera di App Permissions sebelum meneruskan."), "Ok");
                return;
            }

            status = await CrossPermissions.Current.RequestPermissionAsync<Plugin.Permissions.MicrophonePermission>();
            if (status != PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan Microphone di App Permissions sebelum meneruskan."), "Ok");
                return;
            }
            try
            {
                // CaptureVideoAsync gives null on cancel, which LoadVideoAsync handles.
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
                // Other failures are only logged.
                Console.WriteLine($"CaptureVideoAsync THREW: {ex.Message}");
            }
        }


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
            var newFile = Path.Combine(FileSystem.CacheDirectory, video.FileName);

            // On Android the stream stays open in media until its entry is deleted or the list is
            // cleared after a fully successful submit.
            var getImgByteArray = await video.OpenReadAsync();
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                att.media = getImgByteArray as FileStream;
            }
            else
            {
                string tempFile = Path.Combine(FileSystem.CacheDirectory, video?.FileName);
                using (getImgByteArray)
                using (var fileStream = new FileStream(tempFile, FileMode.Create))
                {
                    await getImgByteArray.CopyToAsync(fileStream);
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

                if (atts.Where(x => x.name == video.FileName).Count() > 0)
                {
                    await DisplayAlert(App.App_Name, App.Translate("Nama fail wujud!"), "Ok");
                }
                atts.Add(att);
            }
            MyListView.ItemsSource = atts;

            VideoPath = newFile;
        }

        private async void btnDelete_Clicked(object sender, EventArgs e)
        {
            // DisplayAlert returns true for its accept button, which here shows the MessageNo
            // text, so an entry is removed only when the cancel-slot button with the MessageYes
            // text is chosen.
            bool responseDelete = await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.RecordConfirmDelete), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageNo), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageYes));
            if (!responseDelete)
            {
                Media att = (Media)((Button)sender).BindingContext;

                ObservableCollection<Media> items;
                // With no list there is nothing to remove, and the empty collection just becomes
                // the ItemsSource.
                if (MyListView.ItemsSource == null)
                {
                    items = new ObservableCollection<Media>();
                }
                else
                {
                    items = (ObservableCollection<Media>)MyListView.ItemsSource;
                }

                // Removes by reference using the cell's bound item, and closes its open stream.
                items.Remove(att);
                att.media?.Dispose();
                MyListView.ItemsSource = items;
                await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.RecordDeleteSuccess), AppMessage.Message(MsgType.General, msgGeneral.MsgCode.MessageOk));
            }
        }

        private async void btnDownload_Clicked(object sender, EventArgs e)
        {
            // The button's BindingContext is the Media of its list cell.
            Media att = (Media)((Button)sender).BindingContext;
            try
            {
                // The copy goes to PCLStorage local storage under the entry's name and replaces
                // any earlier file with that name.
                IFile file = await PCLStorage.FileSystem.Current.LocalStorage.CreateFileAsync(att.name, CreationCollisionOption.ReplaceExisting);
                // Needs att.media, which only Android entries carry; where it is null the access
                // throws and the catch logs the message.
                byte[] bytes = new byte[att.media.Length];
                // The stream is read from its start, so a second open gives the whole file again.
                att.media.Position = 0;
                att.media.Read(bytes, 0, bytes.Length);
                MemoryStream inputStream = new MemoryStream(bytes);
                using (Stream outputStream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                {
                    inputStream.WriteTo(outputStream);
                }

                // Launcher passes the saved file to the system so another app can open it.
                await Launcher.OpenAsync(new OpenFileRequest()
                {
                    File = new ReadOnlyFile(file.Path)
                });
            }
            catch (Exception e1)
            {
                // Failures are only written to the console.
                Console.WriteLine(e1.Message);
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // OkText holds "Tidak" and CancelText "Profil Ahli"; choosing the cancel-slot button
            // yields false and switches to the fifth tab, index 4, of the first shell item.
            UserDialogs.Instance.Confirm(new ConfirmConfig
            {

                Message = App.Translate("Sila klik di sini sekiranya anda ingin mengemas kini alamat rumah tinggal anda"),
                OkText = App.Translate("Tidak"),
                CancelText = App.Translate("Profil Ahli"),
                Title = App.App_Name,
                OnAction = (confirmed) =>
                {
                    if (confirmed == false)
                    {
                        Shell.Current.CurrentItem = Shell.Current.Items[0].Items[4];
                    }
                }
            });
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {

            // Location permission must be granted before the map page is shown.
            PermissionStatus status = await CrossPermissions.Current.RequestPermissionAsync<Plugin.Permissions.LocationPermission>();

            if (status != PermissionStatus.Granted)
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan Location di App Permissions sebelum meneruskan."), "Ok");
                return;
            }

            // Set before the push so that OnAppearing, which runs again when the modal page is
            // popped, applies the picked point.
            openMap = true;
            double Ltd = 0;
            double Lgt = 0;

            // Text that fails to parse leaves 0, so the map page then starts at latitude or
            // longitude 0.
            double.TryParse(txtLatitude.Text, out Ltd);
            double.TryParse(txtLongitude.Text, out Lgt);

            vMAPHome mapPage = new vMAPHome
            {
                latitud = Ltd,
                longitud = Lgt,
                tempat = txtAddress.Text
            };
            // Runs after the initializer has set latitud and longitud, so it sees the current
            // field values.
            mapPage.SetCoordinates();
            await Navigation.PushModalAsync(mapPage);
        }
    }
}
