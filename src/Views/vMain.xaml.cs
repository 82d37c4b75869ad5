/*
 * Runs the home page. The constructor fills an advertisement carousel from image files on the
 * device and an announcement list in the language set in App.Language. It then sends any user
 * whose profile lacks a name or address back to login. Each time the page appears it asks the web
 * service for the latest build for the platform and, if the build differs, points the user to the
 * store. The panic button leads either to a typed message or to a voice recording. For a
 * recording, StartRecordVoice must run before StopRecordVoice, which stores the file path in
 * App.RecorderPath; SendPanic with option 2 later opens and uploads that file.
 */
using Acr.UserDialogs;
using static MivaRio.GlobalDatabase;
using Plugin.AudioRecorder;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MivaRio.Models;
using MivaRio.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;


namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vMain : ContentPage
    {
        /// <summary>
        /// Backing field for Recorder. StartRecordVoice creates it on first use, and later
        /// recordings reuse the same instance.
        /// </summary>
        AudioRecorderService _recorder;
        bool IsDisappear { get; set; }
        public AudioRecorderService Recorder
        {
            get
            {
                return _recorder;
            }
            set
            {
                _recorder = value;
            }
        }
        
        public vMain()
        {
            InitializeComponent();

            // Load Advertisement
            if (mcvView.ItemsSource == null)
            {
                // Only advertisements whose TITLE_MY is the path of an existing local file become
                // carousel items, so the list can end up empty.
                List<mMedia> mclMedia = new List<mMedia>();

                foreach (GL_ADVERTISEMENT oAds in AppGlobals.GL_ADVERTISEMENT_GET_ALL())
                {
                    if (System.IO.File.Exists(oAds.TITLE_MY))
                    {
                        mclMedia.Add(new mMedia { imageLink = oAds.TITLE_MY });
                    }
                }
                mcvView.ItemsSource = mclMedia;
            }

            // Load Announcement
            if (MyListView.ItemsSource == null)
            {
                List<mAnnouncement> mclAnnouncement = new List<mAnnouncement>();

                // Each announcement yields one entry: "TM" and "CH" pick their own content, "BM"
                // picks CONTENT_MY, and any other value, including null, falls back to CONTENT_EN.
                foreach (GL_ANNOUNCEMENT oAn in AppGlobals.GL_ANNOUNCEMENT_GET_ALL())
                {
                    if (App.Language == "TM")
                    {
                        mclAnnouncement.Add(new mAnnouncement { message = oAn.CONTENT_TM });
                    }
                    else if (App.Language == "CH")
                    {
                        mclAnnouncement.Add(new mAnnouncement { message = oAn.CONTENT_CH });
                    }
                    else
                    {
                        mclAnnouncement.Add(new mAnnouncement { message = (App.Language == "BM") ? oAn.CONTENT_MY : oAn.CONTENT_EN });
                    }
                }
                MyListView.ItemsSource = mclAnnouncement;
            }

            // Bound before the profile check, so the menu context is set even when the user is
            // about to be sent to login.
            BindingContext = App.MainMenu;
            // full name and address
            if (string.IsNullOrEmpty(App.USER_INFO.NAME) || string.IsNullOrEmpty(App.USER_INFO.ADDRESS))
            {
                // With no name or address the user is logged out: stay-online is cleared and
                // saved, the session globals are nulled, and the login page replaces the whole
                // MainPage.
                btnPanic.IsEnabled = false;
                GLOBAL_INFO oGinfo = AppGlobals.GLOBAL_INFO_GET(App.USER_INFO.USER_NAME);
                oGinfo.IS_STAY_ONLINE = 0;
                AppGlobals.GLOBAL_INFO_SAVE(oGinfo);
                App.USER_INFO = null;
                App.GLOBAL_INFO = null;
                Application.Current.MainPage = new vLogin();
            }
        }

        /// <summary>
        /// Runs on every appearance, so the version check and any store prompt repeat each time the
        /// user returns to this page.
        /// </summary>
        protected override async void OnAppearing()
        {
            GALVONEXResult result = new GALVONEXResult();
            // The version request carries empty member fields; only the endpoint differs by
            // platform.
            string galvonexParams = Newtonsoft.Json.JsonConvert.SerializeObject(new GALVONEXParamsUser
            {
                MemberName = "",
                MemberID = ""
            });
            var wsClient = new WebService();

            try
            {
                if (CrossDeviceInfo.Current.Platform == Plugin.DeviceInfo.Abstractions.Platform.Android)
                {
                    result = await wsClient.Result<GALVONEXResult>(WebService.VSPApiService.getLatestAppVersion, galvonexParams);

                }
                else
                {
                    result = await wsClient.Result<GALVONEXResult>(WebService.VSPApiService.getLatestAppVersionIOS, galvonexParams);

                }

                // A null status means no usable answer, so no prompt is shown.
                if (result.status != null)
                {
                    // This is a plain string inequality, so any different build string triggers
                    // the prompt, whether newer, older or formatted differently.
                    if (CrossDeviceInfo.Current.AppBuild != result.message)
                    {
                        await DisplayAlert(App.App_Name, App.Translate("Sila muat turun versi yang terbaru."), "OK");

                        if(Device.RuntimePlatform == "Android")
                        {
                            // Opening the store is awaited inside the try, so a failure to launch
                            // is swallowed by the empty catch like any web error.
                            await Launcher.OpenAsync(new Uri("market://details?id=my.gov.onegovappstore.rv2"));
                        }
                        else if(Device.RuntimePlatform == "iOS")
                        {
                            await Launcher.OpenAsync(new Uri("itms://itunes.apple.com/my/app/volunteer-smartphone-patrol/id1118234031"));
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            // The base call comes only after the check and any prompts have finished.
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            IsDisappear = true;
            base.OnDisappearing();
        }

        private void btnForm_Clicked(object sender, EventArgs e)
        {
            // The tab is chosen by position in the first shell item, so reordering the shell's
            // items changes where this button goes.
            Shell.Current.CurrentItem = Shell.Current.Items[0].Items[2];
        }

        private void btnCalendar_Clicked(object sender, EventArgs e)
        {
            Shell.Current.CurrentItem = Shell.Current.Items[0].Items[3];
        }

        /// <summary>
        /// Checks the profile again, warns against false reports, then needs a connection before
        /// offering a voice recording or a typed message.
        /// </summary>
        private async void btnPanic_Clicked(object sender, EventArgs e)
        {
            // full name and address
            if ((string.IsNullOrEmpty(App.USER_INFO.NAME) || string.IsNullOrEmpty(App.USER_INFO.ADDRESS)))
            {
                await DisplayAlert(App.App_Name, App.Translate("Sila kemas kini maklumat profil peribadi. Ini adalah keperluan versi baharu."), "Ok");
            }
            else
            {
                await DisplayAlert(App.App_Name, App.Translate("AwasAduanPalsu"), "Ok");

                if (CrossConnectivity.Current.IsConnected)
                {
                    //select btn
                    string actionSheetResult = await DisplayActionSheet(App.Translate("Butang Panik"), App.Translate("Tidak"), "",
                        new[] { App.Translate("Rakaman Suara"), App.Translate("Mesej") });

                    // DisplayActionSheet returns null when the sheet is dismissed, and then
                    // nothing happens.
                    if (actionSheetResult != null)
                    {
                        // Choices are matched against the same translated labels used to build the
                        // sheet, so both sides must use the same Translate keys.
                        if (actionSheetResult == App.Translate("Tidak"))
                        {
                            return;
                        }
                        if (actionSheetResult == App.Translate("Rakaman Suara"))
                        {
                            if (Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.Android)
                            {
                                // On Android a notice is shown first; its single button only
                                // closes the notice before recording starts.
                                await DisplayAlert(App.App_Name, App.Translate("warnRecording"), "Start");
                            }

                            // The popup opens only once recording has started; a recorder that
                            // cannot start ends the panic here, before anything is sent.
                            if (!await StartRecordVoice())
                            {
                                await DisplayAlert(App.App_Name, App.Translate("Sila benarkan Microphone di App Permissions sebelum meneruskan."), "Ok");
                                return;
                            }

                            // The popup's answer decides whether the recording is stopped and
                            // sent.
                            bool result = await CustomPopup.ConfirmSendRecording(Navigation);

                            if (result)
                            {
                                // Stopping stores the file path that SendPanic with option 2
                                // opens.
                                await StopRecordVoice();

                                if (Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.Android)
                                {
                                    // Confirm is not awaited, so this handler returns before the
                                    // user answers. OkText is labelled "Tidak" and CancelText
                                    // "Ya", so the send runs in OnAction when confirmed is false,
                                    // that is, when the button in the cancel slot is tapped.
                                    UserDialogs.Instance.Confirm(new ConfirmConfig
                                    {
                                        Message = App.Translate("Anda bersetuju bahawa semua maklumat telah diisi dengan betul."),
                                        OkText = App.Translate("Tidak"),
                                        CancelText = App.Translate("Ya"),
                                        Title = App.Translate("Butang Panik"),
                                        OnAction = async (confirmed) => {
                                            if (!confirmed)
                                            {

                                                // Option 2 sends the fixed text "SOS" and then
                                                // uploads the recording.
                                                if (await SendPanic("SOS", 2))
                                                {
                                                    await DisplayAlert(App.App_Name, App.Translate("Mesej berjaya dihantar"), "Ok");
                                                }
                                                else
                                                {
                                                    await DisplayAlert(App.App_Name, App.Translate("Mesej gagal dihantar"), "Ok");
                                                }

                                            }
                                        }
                                    });
                                }
                                else
                                {
                                    // Platforms other than Android skip the extra confirmation and
                                    // send at once.
                                    if (await SendPanic("SOS", 2))
                                    {
                                        await DisplayAlert(App.App_Name, App.Translate("Mesej berjaya dihantar"), "Ok");
                                    }
                                    else
                                    {
                                        await DisplayAlert(App.App_Name, App.Translate("Mesej gagal dihantar"), "Ok");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // DisplayPromptAsync returns null on cancel, and both null and empty
                            // text end the flow without sending.
                            string result = await DisplayPromptAsync(App.Translate("Butang Panik"), App.Translate("Mesej"), App.Translate("Hantar"), App.Translate("Batal"));
                            if (!string.IsNullOrEmpty(result))
                            {
                                if (Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.Android)
                                {
                                    UserDialogs.Instance.Confirm(new ConfirmConfig
                                    {
                                        Message = App.Translate("Anda bersetuju bahawa semua maklumat telah diisi dengan betul."),
                                        OkText = App.Translate("Tidak"),
                                        CancelText = App.Translate("Hantar"),
                                        Title = App.Translate("Butang Panik"),
                                        OnAction = async (confirmed) => {
                                            if (!confirmed)
                                            {

                                                // Option 0 sends only the typed message, with no
                                                // upload.
                                                if (await SendPanic(result,0))
                                                {
                                                    await DisplayAlert(App.App_Name, App.Translate("Mesej berjaya dihantar"), "Ok");
                                                }
                                                else
                                                {
                                                    await DisplayAlert(App.App_Name, App.Translate("Mesej gagal dihantar"), "Ok");
                                                }

                                            }
                                        }
                                    });
                                }
                                else
                                {
                                    if (await SendPanic(result, 0))
                                    {
                                        await DisplayAlert(App.App_Name, App.Translate("Mesej berjaya dihantar"), "Ok");
                                    }
                                    else
                                    {
                                        await DisplayAlert(App.App_Name, App.Translate("Mesej gagal dihantar"), "Ok");
                                    }

                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without a connection no choice is offered at all.
                    await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                }
            }
        }

        // Panic Function
        public async Task<bool> SendPanic(string Message, int Option = 0)
        {
            // Returns true only when the report is accepted and, for option 2, the upload does not
            // report failure. It returns false on no connection, a missing phone model, no
            // location after one refresh, or any web error.
            if (!CrossConnectivity.Current.IsConnected)
            {
                return false;
            }
            else
            {
                // A null phone model in the global info stops the report before any location or
                // network work.
                if (App.GLOBAL_INFO.PHONE_MODEL == null)
                {
                    return false;
                }

                // A missing latitude triggers one location refresh, and the check that follows
                // gives up if the latitude is still empty.
                if (App.Latitude == null || App.Latitude == "")
                {
                    await AppGlobals.UpdateLocation();
                }

                if (App.Latitude == null || App.Latitude == "")
                {
                    return false;
                }

                // Get the address Detail     
                Geocoder geoCoder = new Geocoder();
                // double.Parse sits outside any try, so a latitude or longitude that does not
                // parse throws to the caller instead of returning false.
                Position position = new Position(double.Parse(App.Latitude), double.Parse(App.Longitude));
                // FirstOrDefault leaves fullAddress null when the geocoder finds nothing, and a
                // failed lookup leaves it null too. The message and state lookup then receive null.
                string fullAddress = null;
                try
                {
                    fullAddress = (await geoCoder.GetAddressesForPositionAsync(position)).FirstOrDefault();
                }
                catch (Exception)
                {
                }
                // get address to get code
                string addr = AppGlobals.GL_STATE_BY_GET_KEYWORD(fullAddress);

                // Replaced by the sendPanic reply, whose noaduan is needed later for the upload.
                GALVONEXResultNo lclResult = new GALVONEXResultNo();

                GALVONEXParamsSendTransaction param = new GALVONEXParamsSendTransaction();
                param.platform = App.App_OS;
                param.code = addr;
                param.latitute = App.Latitude;
                param.logitude = App.Longitude;
                // For example, "SOS" at 3.1, 101.6 gives "Minta bantuan segera. SOS, Tempat
                // kejadian : <address> [ Latitud : 3.1 , Longitud : 101.6 ]"; a null address
                // leaves that part empty.
                param.message = "Minta bantuan segera. " + Message + ", Tempat kejadian : " + fullAddress + " [ Latitud : " + App.Latitude + " , Longitud : " + App.Longitude + " ]";
                param.address = fullAddress;
                // The member id sent is the decrypted value of the stored PASSWORD field.
                param.memberid = Encryption2020.psDecrypt(App.GLOBAL_INFO.PASSWORD);

                string galvonexParams = Newtonsoft.Json.JsonConvert.SerializeObject(param);

                var wsClient = new WebService();

                try
                {
                    lclResult = await wsClient.Result<GALVONEXResultNo>(WebService.VSPApiService.sendPanic, galvonexParams);

                    // The service's status is compared with the string "true", so any other text,
                    // or null, counts as rejection.
                    if (lclResult.status != "true")
                    {
                        return false;
                    }

                    // The report is already accepted here, and only option 2 goes on to attach the
                    // recording.
                    if (Option == 2)
                    {
                        IList<Media> mediaFiles = new List<Media>();

                        // The recording path comes from the most recent successful
                        // StopRecordVoice. The file is closed once this block is done with it.
                        using var mediaVoice = System.IO.File.OpenRead(App.RecorderPath);
                        // The content type is always "audio/wav", whatever extension the recording
                        // file has.
                        var context = "audio/wav";

                        // Only the extension of the recording's file name is kept, for example
                        // "wav" of "rec.wav".
                        string name1 = App.GLOBAL_INFO.LOGIN_NAME + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + "_voice_recording." + System.IO.Path.GetExtension(mediaVoice.Name).TrimStart('.');
                        mediaFiles.Add(new Media { media = mediaVoice, name = name1, contexttype = context });

                        var wsclient = new WebService();
                        try
                        {
                            // The upload is filed under the report number noaduan from the
                            // sendPanic reply, and its own reply then overwrites lclResult.
                            lclResult = await wsclient.Upload<GALVONEXResultNo>(WebService.VSPApiService.uploadMediaNew, lclResult.noaduan, mediaFiles);

                            // A reply with no status counts as success. Only a status other than
                            // "true" counts as a failed upload.
                            if (lclResult.status != null)
                            {
                                if (lclResult.status == "true")
                                {
                                    return true;
                                }

                                return false;
                            }
                            else
                            {
                                return true;
                            }
                        }
                        catch (Exception)
                        {
                            // An upload that throws reports failure, even though the report itself
                            // was already accepted.
                            return false;
                        }
                    }
                }
                catch (Exception error)
                {
                    // Any error from the report call, or from opening the recording file, ends
                    // here with false.
                    Console.WriteLine(error.ToString());
                    return false;
                }

                // Reached on the message-only path once the report is accepted.
                return true;
            }
        }

        // Record Voice; true once recording runs.
        public async Task<bool> StartRecordVoice()
        {
            try
            {
                // The first call creates the recorder. Recording stops by itself after 120
                // seconds, so a longer wait before sending still yields at most two minutes of
                // audio.
                if (Recorder == null)
                {
                    Recorder = new AudioRecorderService
                    {
                        StopRecordingAfterTimeout = true,
                        TotalAudioTimeout = TimeSpan.FromSeconds(120)
                    };
                }

                // If a recording is already running, nothing restarts and the method still returns
                // true.
                if (!Recorder.IsRecording)
                {
                    // Silence must not end a panic recording early, so only the 120-second timeout
                    // or StopRecordVoice stops it.
                    Recorder.StopRecordingOnSilence = false;

                    await Recorder.StartRecording();
                }
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
                // Any failure to start, such as a denied microphone, returns false, and the caller
                // then asks for the permission.
                return false;
            }
            return true;
        }

        public async Task StopRecordVoice()
        {
            try
            {
                // If StartRecordVoice never created the recorder, this throws and the catch logs
                // it, leaving App.RecorderPath unchanged.
                await Recorder.StopRecording(true);

                // A null path keeps the previous App.RecorderPath, so SendPanic would then upload
                // an earlier recording.
                if (Recorder.FilePath != null)
                {
                    App.RecorderPath = Recorder.FilePath;
                }
            }
            catch (Exception error)
            {
                Console.WriteLine(error.ToString());
            }

        }

    }
}
