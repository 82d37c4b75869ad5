/*
 * Runs the sign-in screen. It checks that setup is finished, asks for location consent, restores a
 * saved session, and signs a member in. The online path checks the member with the web service,
 * and the offline path compares against locally stored values. An online login calls validateUser
 * and then GetUserInfo. It copies the returned member into the local USER_INFO table, creates or
 * refreshes the GLOBAL_INFO row with the encrypted member number and stay-online flag, seeds
 * default data if needed, syncs three data sets and then replaces the main page with the shell.
 * The GLOBAL_INFO row saved here is what OnAppearing later reads to skip the form.
 * App.IDENTITY_NO, App.USER_INFO and App.GLOBAL_INFO are shared state that must be set before the
 * shell is shown.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static MivaRio.GlobalDatabase;
using Plugin.Connectivity;
using Acr.UserDialogs;
using Newtonsoft.Json;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vLogin : ContentPage
    {
        /// <summary>
        /// Runs once per page instance. If no URL settings are stored, the login button is disabled
        /// and nothing in the constructor turns it back on.
        /// </summary>
        public vLogin()
        {
            InitializeComponent();
            if (AppGlobals.GL_URL_SETTINGS_GET_COUNT() == 0)
            {
                // Not awaited because a constructor cannot await, so construction carries on while
                // the alert is shown. The message tells the user that setup is not finished and
                // asks them to close and reopen the app.
                DisplayAlert(App.App_Name, App.Translate("Pemasangan belum selesai lagi, sila tutup dan buka semula untuk selesai."), "Ok");
                btnLogin.IsEnabled = false;
            }
        }
        /// <summary>
        /// Runs on every appearance in this order: consent prompt, connectivity warning, then
        /// automatic sign-in. base.OnAppearing is called only at the end, so the early return
        /// inside the sign-in branch skips it.
        /// </summary>
        protected override async void OnAppearing()
        {
            if (AppGlobals.GL_CHECK_PERMISSION_GET_COUNT("LOCATION") == 0)
            {
                // Acr.UserDialogs ConfirmAsync returns true for the OK button, and OK is labelled
                // DENY here. So cfm is false exactly when the user tapped ACCEPT.
                var cfm = await UserDialogs.Instance.ConfirmAsync("VSP collects location data to enable identification of address, venue or location for submitting report to Royal Malaysia Police (PDRM) even when the app is closed or not in use.\n \nVSP mengumpul data lokasi untuk membolehkan pengecaman alamat, tempat atau lokasi untuk menyerahkan laporan kepada Polis DiRaja Malaysia (PDRM) walaupun aplikasi ditutup atau tidak digunakan.", "Permission Required / Kebenaran Diperlukan", "DENY / MENAFIKAN", "ACCEPT / TERIMA");
                if (!cfm)
                {
                    // Only acceptance is recorded. A denial saves nothing and, unlike the button
                    // handlers, does not stop the rest of this method, so the prompt comes back on
                    // the next appearance.
                    AppGlobals.GL_CHECK_PERMISSION_SAVE(new GL_CHECK_PERMISSION { PERMISSION_NAME = "LOCATION", ACCEPTANCE = true });
                }
            }
            // Only a warning. The automatic sign-in below still runs offline because it reads
            // local data only.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
            }

            // Automatic sign-in is tried only while no user is loaded, so coming back to this page
            // during a session does not repeat it.
            if (string.IsNullOrEmpty(App.USER_INFO.USER_NAME))
            {
                // The stay-online row holds the member number encrypted by psEncrypt in
                // Login_Clicked. A row is restored only if it has both a login name and a
                // non-empty stored value.
                GLOBAL_INFO gTemp = AppGlobals.GLOBAL_INFO_GET_IS_STAY_ONLINE();
                if (gTemp.LOGIN_NAME != null && !string.IsNullOrEmpty(gTemp.PASSWORD))
                {
                    // Rebuilds the same identity string as the manual login, using the decrypted
                    // member number. For example, 12345 gives "DB" + "00000000012345" =
                    // "DB00000000012345". PadRight(9) never changes it, because the nine zeros
                    // alone already reach that length.
                    App.IDENTITY_NO = "DB" + ("000000000" + Encryption2020.psDecrypt(gTemp.PASSWORD)).PadRight(9);
                    // Trimmed and upper-cased to match the form in which Login_Clicked stores
                    // USER_NAME.
                    App.USER_INFO = AppGlobals.USER_INFO_GET(gTemp.LOGIN_NAME.Trim().ToUpper());

                    // If no local user row matches, the form stays visible and base.OnAppearing is
                    // skipped. App.IDENTITY_NO stays set and App.USER_INFO keeps the empty result.
                    if (string.IsNullOrEmpty(App.USER_INFO.USER_NAME))
                    {
                        return;
                    }
                    App.GLOBAL_INFO = AppGlobals.GLOBAL_INFO_GET(gTemp.LOGIN_NAME.ToUpper());
                    App.Language = App.GLOBAL_INFO.LANGUAGE_CHOSE;
                    // Replacing MainPage with the shell removes this page from the visible stack.
                    Application.Current.MainPage = App.MyAppShell;
                }
            }
            base.OnAppearing();
        }
        /// <summary>
        /// Next and Cancel swap the divMain and divLogin panels. Each sets them to opposite values,
        /// so exactly one is visible.
        /// </summary>
        private void Next_Clicked(object sender, EventArgs e)
        {
            divLogin.IsVisible = true;
            divMain.IsVisible = false;
        }
        private async void CheckList_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new vSemak());
        }
        /// <summary>
        /// Unlike OnAppearing, choosing DENY here returns without opening registration, so vDaftar
        /// opens only after consent.
        /// </summary>
        private async void RegisterNew_Clicked(object sender, EventArgs e)
        {
            if (AppGlobals.GL_CHECK_PERMISSION_GET_COUNT("LOCATION") == 0)
            {
                var cfm = await UserDialogs.Instance.ConfirmAsync("VSP collects location data to enable identification of address, venue or location for submitting report to Royal Malaysia Police (PDRM) even when the app is closed or not in use.\n \nVSP mengumpul data lokasi untuk membolehkan pengecaman alamat, tempat atau lokasi untuk menyerahkan laporan kepada Polis DiRaja Malaysia (PDRM) walaupun aplikasi ditutup atau tidak digunakan.", "Permission Required / Kebenaran Diperlukan", "DENY / MENAFIKAN", "ACCEPT / TERIMA");
                if (!cfm)
                {
                    AppGlobals.GL_CHECK_PERMISSION_SAVE(new GL_CHECK_PERMISSION { PERMISSION_NAME = "LOCATION", ACCEPTANCE = true });
                }
                else
                {
                    return;
                }
            }            
            await Navigation.PushModalAsync(new vDaftar());
        }

        /// <summary>
        /// Flow: consent gate, location refresh, input check, then the online or offline path.
        /// btnLogin is disabled before any awaited work to block repeat taps. Failure paths turn it
        /// back on before returning, except the default-data failure, which leaves it off like the
        /// constructor's setup check.
        /// </summary>
        private async void Login_Clicked(object sender, EventArgs e)
        {
            if (AppGlobals.GL_CHECK_PERMISSION_GET_COUNT("LOCATION") == 0)
            {
                var cfm = await UserDialogs.Instance.ConfirmAsync("VSP collects location data to enable identification of address, venue or location for submitting report to Royal Malaysia Police (PDRM) even when the app is closed or not in use.\n \nVSP mengumpul data lokasi untuk membolehkan pengecaman alamat, tempat atau lokasi untuk menyerahkan laporan kepada Polis DiRaja Malaysia (PDRM) walaupun aplikasi ditutup atau tidak digunakan.", "Permission Required / Kebenaran Diperlukan", "DENY / MENAFIKAN", "ACCEPT / TERIMA");
                if (!cfm)
                {
                    AppGlobals.GL_CHECK_PERMISSION_SAVE(new GL_CHECK_PERMISSION { PERMISSION_NAME = "LOCATION", ACCEPTANCE = true });
                }
                else
                {
                    // Returns before the button is disabled, so the user can tap again and be
                    // asked again.
                    return;
                }
            }
            // Runs once consent is recorded and before the fields are checked, so it also runs
            // when both fields are empty.
            await AppGlobals.UpdateLocation();

            btnLogin.IsEnabled = false;
            // txtpassword carries the member number. It is sent as memberid, hashed into the
            // stored GLOBAL_INFO value and built into IDENTITY_NO.
            if (!string.IsNullOrEmpty(txtusername.Text) && !string.IsNullOrEmpty(txtpassword.Text))
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    // The using block disposes the progress dialog on every exit from it,
                    // including the early returns inside.
                    using (var dlg = UserDialogs.Instance.Progress(App.Translate("Dalam Proses..."), null, null, true))
                    {
                        #region Authentication
                        {
                            GALVONEXResult objResult = new GALVONEXResult();

                            // The validation payload uses lowercase membername/memberid. The
                            // profile request at 140 uses a different type with
                            // MemberName/MemberID.
                            var galvonexEntity = JsonConvert.SerializeObject(new GALVONEXParamsLogin() { membername = txtusername.Text, memberid = txtpassword.Text });

                            WebService WS = new WebService();
                            dlg.Title = App.Translate("Log masuk...");
                            dlg.PercentComplete = 20;
                            try
                            {
                                // Any exception from the call is reported as the service being
                                // down and ends this attempt.
                                objResult = await WS.CheckAuthentication<GALVONEXResult>(WebService.Authentication.validateUser, galvonexEntity);
                            }
                            catch (Exception)
                            {
                                await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                                btnLogin.IsEnabled = true;
                                return;
                            }

                            // Three outcomes: a null status is treated as no usable reply, the
                            // string "true" means the member was accepted, and any other value is
                            // reported as an unknown member.
                            if (objResult.status == null)
                            {
                                await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                                btnLogin.IsEnabled = true;
                            }
                            else if (objResult.status == "true")
                            {
                                dlg.Title = App.Translate("Log masuk berjaya...");
                                dlg.PercentComplete = 45;

                                dlg.Title = App.Translate("Semak maklumat ahli...");
                                dlg.PercentComplete = 50;
                                GALVONEXResult objDataUser = new GALVONEXResult();
                                var galvonexEntity2 = JsonConvert.SerializeObject(new GALVONEXParamsUser() { MemberName = txtusername.Text, MemberID = txtpassword.Text });
                                WebService WS2 = new WebService();
                                try
                                {
                                    // The second call fetches the member profile. Its result is
                                    // turned into text with ToString and deserialized at 165.
                                    objDataUser = await WS2.Result<GALVONEXResult>(WebService.VSPApiService.GetUserInfo, galvonexEntity2);
                                }
                                catch (Exception)
                                {
                                    await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                                    btnLogin.IsEnabled = true;
                                    return;
                                }
                                if (objDataUser.status == null)
                                {
                                    await DisplayAlert(App.App_Name, AppMessage.Message(MsgType.General, msgGeneral.MsgCode.ServiceDown), "Ok");
                                    btnLogin.IsEnabled = true;
                                    return;
                                }

                                dlg.Title = App.Translate("Kemas kini maklumat terkini...");
                                dlg.PercentComplete = 70;

                                // Built before any local table is touched. Because the member
                                // number is trimmed first, " 12345" and "12345" give the same
                                // identity string.
                                App.IDENTITY_NO = "DB" + ("000000000" + txtpassword.Text.Trim()).PadRight(9);

                                GALVONEXDataMember dMem = new GALVONEXDataMember();
                                dMem = JsonConvert.DeserializeObject<GALVONEXDataMember>(objDataUser.result.ToString());

                                SQLiteDatabase.USER_INFO user = new SQLiteDatabase.USER_INFO();
                                // Copies matching properties from dMem into a fresh USER_INFO. In
                                // the insert branch this copy is what supplies USER_NAME, which
                                // the next step upper-cases.
                                AppGlobals.PropertyMatcher<GALVONEXDataMember, SQLiteDatabase.USER_INFO>.GenerateMatchedObject(dMem, user);

                                // The count for the upper-cased name decides between inserting a
                                // new row and updating the stored one.
                                if (AppGlobals.USER_INFO_GET_COUNT(txtusername.Text.ToUpper()) == 0)
                                {
                                    user.USER_NAME = user.USER_NAME.ToUpper();
                                    try
                                    {
                                        // Each field calls ToString on the server value, so a null
                                        // field throws. The catch shows the exception message and
                                        // returns before anything is saved.
                                        user.MOBILE_NO = dMem.MOBILENO.ToString().Trim();
                                        user.EMAIL = dMem.EMAIL.ToString().Trim();
                                        user.NAME = dMem.NAME.ToString().Trim();
                                        user.NEW_ID = dMem.IDENTITY_NO.ToString().Trim();
                                        user.ADDRESS = dMem.ADDRESS.ToString().Trim();
                                        user.STATE_CODE = dMem.STATE_CODE.ToString().Trim();
                                        user.DISTRICT_CODE = dMem.DISTRICT_CODE.ToString().Trim();
                                        user.LAT = dMem.LAT.ToString().Trim();
                                        user.LNG = dMem.LNG.ToString().Trim();

                                        AppGlobals.USER_INFO_SAVE(user);
                                    }
                                    catch (Exception ex)
                                    {
                                        await DisplayAlert(App.App_Name, ex.Message, "Ok");
                                        btnLogin.IsEnabled = true;
                                        return;
                                    }
                                }
                                else
                                {
                                    // The update starts from the stored row, so its USER_INFO_ID
                                    // and any columns not assigned below are kept.
                                    SQLiteDatabase.USER_INFO userTemp = AppGlobals.USER_INFO_GET(txtusername.Text.ToUpper());
                                    try
                                    {
                                        userTemp.MOBILE_NO = dMem.MOBILENO.ToString().Trim();
                                        userTemp.EMAIL = dMem.EMAIL.ToString().Trim();
                                        userTemp.NAME = dMem.NAME.ToString().Trim();
                                        userTemp.NEW_ID = dMem.IDENTITY_NO.ToString().Trim();
                                        userTemp.ADDRESS = dMem.ADDRESS.ToString().Trim();
                                        userTemp.STATE_CODE = dMem.STATE_CODE.ToString().Trim();
                                        userTemp.DISTRICT_CODE = dMem.DISTRICT_CODE.ToString().Trim();
                                        userTemp.LAT = dMem.LAT.ToString().Trim();
                                        userTemp.LNG = dMem.LNG.ToString().Trim();

                                        AppGlobals.USER_INFO_SAVE(userTemp);
                                    }
                                    catch (Exception ex)
                                    {
                                        await DisplayAlert(App.App_Name, ex.Message, "Ok");
                                        btnLogin.IsEnabled = true;
                                        return;
                                    }
                                }

                                // Reloaded from the local table so App.USER_INFO carries the
                                // stored USER_INFO_ID that the GLOBAL_INFO row needs.
                                App.USER_INFO = AppGlobals.USER_INFO_GET(txtusername.Text.ToUpper());
                                if (AppGlobals.GLOBAL_INFO_GET_COUNT(txtusername.Text.ToUpper()) == 0)
                                {
                                    // A return value below 1 is treated as not saved.
                                    // IS_STAY_ONLINE = 1 marks this row as the one OnAppearing
                                    // later restores.
                                    if (AppGlobals.GLOBAL_INFO_SAVE(new GLOBAL_INFO
                                    {
                                        USER_INFO_ID = App.USER_INFO.USER_INFO_ID,
                                        LOGIN_NAME = txtusername.Text.ToUpper().Trim(),
                                        PASSWORD = Encryption2020.psEncrypt(txtpassword.Text.Trim()),
                                        PHONE_MODEL = Plugin.DeviceInfo.CrossDeviceInfo.Current.Manufacturer + "|" + Plugin.DeviceInfo.CrossDeviceInfo.Current.Model,
                                        PHONE_NO_IMEI = Plugin.DeviceInfo.CrossDeviceInfo.Current.Id,
                                        IS_STAY_ONLINE = 1,
                                        IS_ACTIVE = 1,
                                        LAST_LOGIN_DATE = DateTime.Now
                                    }) < 1)
                                    {
                                        await DisplayAlert(App.App_Name, App.Translate("Tidak dapat menyimpan profil pengguna."), "Ok");
                                        btnLogin.IsEnabled = true;
                                        return;
                                    }
                                }
                                else
                                {
                                    App.GLOBAL_INFO = AppGlobals.GLOBAL_INFO_GET(txtusername.Text.ToUpper().Trim());
                                    // Re-encrypts the entered member number and overwrites the
                                    // stored value only when they differ. The result of the save
                                    // at 249 is not checked.
                                    if (App.GLOBAL_INFO.PASSWORD != Encryption2020.psEncrypt(txtpassword.Text.Trim()))
                                    {
                                        App.GLOBAL_INFO.PASSWORD = Encryption2020.psEncrypt(txtpassword.Text.Trim());
                                    }
                                    App.GLOBAL_INFO.LAST_LOGIN_DATE = DateTime.Now;
                                    App.GLOBAL_INFO.IS_STAY_ONLINE = 1;
                                    App.GLOBAL_INFO.IS_ACTIVE = 1;
                                    AppGlobals.GLOBAL_INFO_SAVE(App.GLOBAL_INFO);
                                }

                                // Read again after either branch so App.GLOBAL_INFO is set after
                                // an insert as well.
                                App.GLOBAL_INFO = AppGlobals.GLOBAL_INFO_GET(txtusername.Text.ToUpper());

                                dlg.Title = App.Translate("Semak maklumat terkini...");
                                dlg.PercentComplete = 80;

                                // Default data is seeded only when the contingent table is empty.
                                // If seeding fails, login ends with the setup message and the
                                // button stays disabled.
                                if (AppGlobals.GL_CONTINGENT_GET_COUNT() == 0)
                                {
                                    if (!SetDefaultData())
                                    {
                                        await DisplayAlert(App.App_Name, App.Translate("Pemasangan belum selesai lagi, sila tutup dan buka semula untuk selesai."), "Ok");
                                        return;
                                    }
                                }

                                // The three syncs run one after another, each awaited, so vmMain
                                // is rebuilt only after all of them finish.
                                await SyncDataAnnouncement();
                                await SyncDataAdvertisement();
                                await SyncDataLanguageTranslate();
                                // The home page's view model is built again from the synced data.
                                App.MainMenu = new ViewModels.vmMain();

                                dlg.Title = App.Translate("Tengah masuk Laman Utama ...");
                                dlg.PercentComplete = 100;

                                // If the name or address is missing, vProfileFirst is pushed as a
                                // modal over this page instead of switching to the shell.
                                if (string.IsNullOrEmpty(App.USER_INFO.NAME) || string.IsNullOrEmpty(App.USER_INFO.ADDRESS))
                                {
                                    await DisplayAlert(App.App_Name, App.Translate("Sila kemas kini maklumat profil peribadi. Ini adalah keperluan versi baharu."), "Ok");
                                    await Navigation.PushModalAsync(new vProfileFirst());
                                }
                                else
                                {
                                    Application.Current.MainPage = App.MyAppShell;
                                }
                                btnLogin.IsEnabled = true;
                            }
                            else
                            {
                                await DisplayAlert(App.App_Name, App.Translate("Ahli tidak wujud. Sila pastikan nama pengguna atau no. ahli anda adalah betul."), "Ok");
                                // Not awaited, so the callback runs later. OK is labelled "no" and
                                // Cancel opens the membership check, so confirmed == false pushes
                                // vSemak.
                                UserDialogs.Instance.Confirm(new Acr.UserDialogs.ConfirmConfig
                                {
                                    Message = App.Translate("Sila klik di sini sekiranya pengguna ingin menyemak semula Nama Ahli dan Nombor Ahli"),
                                    OkText = App.Translate("Tidak"),
                                    CancelText = App.Translate("Semakan Keahlian"),
                                    Title = App.App_Name,
                                    OnAction = async (confirmed) =>
                                    {
                                        if (!confirmed)
                                        {
                                            await Navigation.PushModalAsync(new vSemak());
                                        }
                                    }
                                });
                                // Turned back on straight away, without waiting for the choice in
                                // the prompt above.
                                btnLogin.IsEnabled = true;
                            }
                        }
                        #endregion Authentication
                    }
                }
                else
                {
                    // Without a connection, sign-in succeeds only if a GLOBAL_INFO row exists for
                    // the typed name and its stored value equals psEncrypt of the entered member
                    // number. Both failures show the same message.
                    using (var dlg = UserDialogs.Instance.Progress(App.Translate("Dalam Proses..."), null, null, true))
                    {
                        /* OFFLINE */
                        if (AppGlobals.GLOBAL_INFO_GET_COUNT(txtusername.Text) == 0)
                        {
                            await DisplayAlert(App.App_Name, App.Translate("Ahli tidak wujud. Sila pastikan nama pengguna atau no. ahli anda adalah betul."), "Ok");
                            btnLogin.IsEnabled = true;
                        }
                        else if (AppGlobals.GLOBAL_INFO_GET(txtusername.Text).PASSWORD != Encryption2020.psEncrypt(txtpassword.Text.Trim()))
                        {
                            await DisplayAlert(App.App_Name, App.Translate("Ahli tidak wujud. Sila pastikan nama pengguna atau no. ahli anda adalah betul."), "Ok");
                            btnLogin.IsEnabled = true;
                        }
                        else
                        {
                            // The same database name as the online login and the automatic
                            // sign-in: "DB", nine zeros, then the member number.
                            App.IDENTITY_NO = "DB" + ("000000000" + txtpassword.Text.Trim()).PadRight(9);
                            // The offline sign-in loads the cached USER_INFO without syncing data
                            // or updating GLOBAL_INFO.
                            App.USER_INFO = AppGlobals.USER_INFO_GET(txtusername.Text);
                            Application.Current.MainPage = App.MyAppShell;
                        }
                    }
                }
            }
            else
            {
                // Reached when either field is empty.
                await DisplayAlert(App.App_Name, App.Translate("Sila masukkan nama pengguna / nombor ahli yang betul."), "Ok");
                // Same prompt pattern as above. Choosing the registration button gives confirmed
                // == false and opens vDaftar.
                UserDialogs.Instance.Confirm(new Acr.UserDialogs.ConfirmConfig
                {
                    Message = App.Translate("Sila masukkan Nama Ahli atau Nombor Ahli. Jika anda belum mendaftar, klik di sini untuk Daftar Keahlian Baru"),
                    OkText = App.Translate("Tidak"),
                    CancelText = App.Translate("Daftar Keahlian Baru"),
                    Title = App.App_Name,
                    OnAction = async (confirmed) =>
                    {
                        if (!confirmed)
                        {
                            await Navigation.PushModalAsync(new vDaftar());
                        }
                    }
                });
                btnLogin.IsEnabled = true;
            }
            return;
        }
        private void Cancel_Clicked(object sender, EventArgs e)
        {
            divLogin.IsVisible = false;
            divMain.IsVisible = true;
        }
    }
}
