/*
 * Holds app-wide static state for a Xamarin.Forms application and starts it up. The constructor
 * sets up the UI libraries, records platform colours and device identity, seeds two service URL
 * entries into the global store when they are missing, syncs translations, restores the last
 * login's language and shows the login page. Most string properties turn an unset or blank backing
 * value into "" on read, so callers rarely see null. Database opens a per-user store keyed by
 * IDENTITY_NO, while GlobalDatabase and AuditLogDatabase are built once on first read. GetEndpoint
 * and CreateBinding supply the address and binding for SOAP service calls.
 */
using System;
using PCLStorage;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Svg;

using MivaRio.ViewModels;
using MivaRio.Views;
using System.Collections.Generic;
using Plugin.DeviceInfo;
using System.ServiceModel;
using Acr.UserDialogs;

namespace MivaRio {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application {

        private static vLogin _loginpage { get; set; }
        public static vLogin LoginPage {
            get {
                // While nothing has been assigned, each read builds a new vLogin and does not
                // store it, so two reads give two different pages. The constructor assigns one,
                // and from then on the stored instance is returned.
                return _loginpage != null ? _loginpage : new vLogin();
            }
            set {
                _loginpage = value;
            }
        }

        private static vmMain _mainmenu { get; set; }
        public static vmMain MainMenu {
            get {
                // Same pattern as LoginPage: an unassigned read creates a throwaway vmMain, and
                // only an assignment makes later reads share one instance.
                return _mainmenu != null ? _mainmenu : new vmMain();
            }
            set {
                _mainmenu = value;
            }
        }

        private static AppShell _myAppShell { get; set; }
        public static AppShell MyAppShell
        {
            get
            {
                // Same pattern again: until a value is set, every read returns a fresh AppShell
                // that is not kept.
                return _myAppShell != null ? _myAppShell : new AppShell();
            }
            set
            {
                _myAppShell = value;
            }
        }
        
        #region Declaration
        /// <summary>
        /// Database below watches this value, so setting it to a new non-empty id switches which
        /// per-user database is opened.
        /// </summary>
        private static string _identityno;
        public static string IDENTITY_NO {
            get {
                if (!String.IsNullOrEmpty(_identityno)) { return _identityno; }
                return "";
            }
            set {
                _identityno = value;
            }
        }

        private static string appName;
        public static string App_Name {
            get {
                // Only null or "" map to ""; a whitespace-only name is returned as stored, unlike
                // App_Version and the others below that use IsNullOrWhiteSpace.
                if (!string.IsNullOrEmpty(appName)) { return appName; }
                return "";
            }
            set {
                appName = value;
            }
        }

        private static string appVersion;
        public static string App_Version
        {
            get {
                if (string.IsNullOrWhiteSpace(appVersion)) { return ""; }
                return appVersion;
            }
            set {
                appVersion = value;
            }
        }

        private static string appOS;
        public static string App_OS {
            get {
                // Unlike its neighbours, this returns null when unset rather than "".
                return appOS;
            }
            set {
                appOS = value;
            }
        }

        private static string appDeviceName;
        public static string App_DeviceName
        {
            get {
                if (string.IsNullOrWhiteSpace(appDeviceName)) { return ""; }
                return appDeviceName;
            }
            set {
                appDeviceName = value;
            }
        }

        private static string appDeviceType;
        public static string App_DeviceType {
            get {
                if (string.IsNullOrWhiteSpace(appDeviceType)) { return ""; }
                return appDeviceType;
            }
            set {
                appDeviceType = value;
            }
        }

        private static string app_Token;
        public static string Token
        {
            get {
                if (string.IsNullOrWhiteSpace(app_Token)) { return ""; }
                return app_Token;
            }
            set {
                app_Token = value;
            }
        }

        private static string appHrid;
        public static string Hrid
        {
            get {
                if (string.IsNullOrWhiteSpace(appHrid)) { return ""; }
                return appHrid;
            }
            set {
                appHrid = value;
            }
        }

        private static int grid_PageSize;
        public static int Grid_PageSize
        {
            get {
                // Zero, whether unset or assigned, is replaced by 5 and stored, so the page size
                // is never read as 0. A negative value is returned as it was set.
                if (grid_PageSize == 0) {
                    grid_PageSize = 5;
                }
                return grid_PageSize;
            }
            set {
                grid_PageSize = value;
            }
        }

        private static string appLanguage;
        public static string Language {
            get {
                // USER_INFO never returns null, so this only checks the name. When the current
                // user has a global record, its LANGUAGE_CHOSE wins over anything assigned here.
                // For example, if user "u1" has a record with "EN" and Language is set to "BM",
                // reads still give "EN".
                if (USER_INFO.USER_NAME != null) {
                    var GLOBAL = AppGlobals.GLOBAL_INFO_GET(USER_INFO.USER_NAME);
                    if (GLOBAL != null) {
                        return GLOBAL.LANGUAGE_CHOSE;
                    }
                }
                // With no user record, the stored value is used, and "BM" is the default only when
                // nothing was ever assigned.
                if (appLanguage == null) {
                    return "BM";
                }else {
                    return appLanguage;
                }
            }
            set {
                appLanguage = value;
            }
        }

        private static string colorTap;
        public static string ColorTapCode {
            get {
                if (!string.IsNullOrEmpty(colorTap)) { return colorTap; }
                return "";
            }
            set {
                colorTap = value;
            }
        }

        private static string colorBg;
        public static string ColorBgCode {
            get {
                if (!string.IsNullOrEmpty(colorBg)) { return colorBg; }
                return "";
            }
            set {
                colorBg = value;
            }
        }

        private static string textColor;
        public static string TextColorCode {
            get {
                if (!string.IsNullOrEmpty(textColor)) { return textColor; }
                return "";
            }
            set {
                textColor = value;
            }
        }

        private static int inboxBadge;
        public static int Inbox_Badge
        {
            get {
                if (string.IsNullOrEmpty(inboxBadge.ToString())) { return 0; }
                return inboxBadge;
            }
            set {
                inboxBadge = value;
            }
        }

        private static string app_ip_address;
        public static string IP_Address
        {
            get {
                if (String.IsNullOrWhiteSpace(app_ip_address)) { return "0.0.0.0"; }
                return app_ip_address;
            }
            set {
                app_ip_address = value;
            }
        }

        private static string app_Latitude;
        public static string Latitude {
            get {
                if (string.IsNullOrWhiteSpace(app_Latitude)) { return ""; }
                return app_Latitude;
            }
            set {
                app_Latitude = value;
            }
        }

        private static string app_Longitude;
        public static string Longitude {
            get {
                if (string.IsNullOrWhiteSpace(app_Longitude)) { return ""; }
                return app_Longitude;
            }
            set {
                app_Longitude = value;
            }
        }

        private static string app_geolocation_message;

        public static string Geolocation_Message {
            get {
                if (string.IsNullOrWhiteSpace(app_geolocation_message)) { return ""; }
                return app_geolocation_message;
            }
            set {
                app_geolocation_message = value;
            }
        }

        private static double app_LatitudeMap;
        public static double LatitudeMap {
            get {
                // Plain double with no blank handling; an unset value reads as 0.
                return app_LatitudeMap;
            }
            set {
                app_LatitudeMap = value;
            }
        }

        private static double app_LongitudeMap;
        public static double LongitudeMap {
            get {
                return app_LongitudeMap;
            }
            set {
                app_LongitudeMap = value;
            }
        }

        private static SQLiteDatabase database;
        private static string databaseName;
        public static SQLiteDatabase Database
        {
            get {
                // Stays null until IDENTITY_NO is non-empty. The first read after that opens the
                // per-user database, and it is opened again when IDENTITY_NO changes, e.g. when
                // another member logs in.
                if (databaseName != App.IDENTITY_NO && !String.IsNullOrEmpty(App.IDENTITY_NO)) {
                    // The condition needs a non-empty id, so setting IDENTITY_NO back to "" does
                    // not clear this field, and the last opened database keeps being returned.
                    database = new SQLiteDatabase(App.IDENTITY_NO);
                    databaseName = App.IDENTITY_NO;
                }
                return database;
            }
        }

        private static GlobalDatabase globalDatabase;
        public static GlobalDatabase GlobalDatabase
        {
            get {
                // Created on the first read and reused for every later read; there is no per-user
                // key here.
                if (globalDatabase == null) {
                    globalDatabase = new GlobalDatabase();
                }
                return globalDatabase;
            }
        }

        private static AuditLogDatabase auditlogDatabase;
        public static AuditLogDatabase AuditLogDatabase {
            get {
                if (auditlogDatabase == null) {
                    auditlogDatabase = new AuditLogDatabase();
                }
                return auditlogDatabase;
            }
        }

        private static GlobalDatabase.GLOBAL_INFO _global_info;
        public static GlobalDatabase.GLOBAL_INFO GLOBAL_INFO
        {
            get {
                if (_global_info != null)
                {
                    return _global_info;
                }
                else {
                    // An unset value yields a new empty object on each read, so changes made to
                    // that object are lost unless it is assigned back through the setter.
                    return new GlobalDatabase.GLOBAL_INFO();
                }
            }
            set
            {
                _global_info = value;
            }
        }

        private static SQLiteDatabase.USER_INFO _user_info;
        public static SQLiteDatabase.USER_INFO USER_INFO
        {
            get
            {
                if (_user_info != null)
                {
                    return _user_info;
                }
                else
                {
                    // Same as GLOBAL_INFO: an unassigned read returns a new empty USER_INFO, which
                    // lets Language read USER_NAME without a null check on the object.
                    return new SQLiteDatabase.USER_INFO();
                }
            }
            set
            {
                _user_info = value;
            }
        }

        private static string appMenuKey;
        public static string App_MenuKey {
            get {
                if (!string.IsNullOrEmpty(appMenuKey)) { return appMenuKey; }
                return "";
            }
            set {
                appMenuKey = value;
            }
        }

        private static string apptoken;
        public static string App_Token {
            get {
                if (!string.IsNullOrEmpty(apptoken)) { return apptoken; }
                return "";
            }
            set {
                apptoken = value;
            }
        }

        private static string pntoken;
        public static string PN_Token {
            get {
                if (!string.IsNullOrEmpty(pntoken)) { return pntoken; }
                return "";
            }
            set {
                pntoken = value;
            }
        }

        #endregion // Declaration


        #region Service Url
        public static EndpointAddress GetEndpoint(string ip)
        {
            // Appends "/soap" to whatever base is passed, so a base "X" becomes "X/soap"; a base
            // ending in "/" gives "X//soap".
            return new EndpointAddress(ip + "/soap");
        }

        public static BasicHttpBinding CreateBinding()
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.Name = "basicHttpBinding";
            // Both size limits are raised to int.MaxValue so that large SOAP replies are not
            // rejected by the binding's smaller default quota.
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;

            // The send, receive and open timeouts all share this five-minute value; the close
            // timeout keeps the binding default.
            var timeout = TimeSpan.FromMinutes(5);
            binding.SendTimeout = timeout;
            binding.ReceiveTimeout = timeout;
            binding.OpenTimeout = timeout;

            return binding;
        }

        #endregion // Service Url

        #region Methods

        public static string Translate(string KeyWord) {
            // Lookup is done entirely by AppGlobals.TRANSLATE; this is only a shorter static entry
            // point.
            return AppGlobals.TRANSLATE(KeyWord);
        }

        #endregion // Methods

        /// <summary>
        /// Plain pass-through with no default, so it reads as null until something assigns a path.
        /// </summary>
        private static string _recorderPath { get; set; }

        public static string RecorderPath {
            get {
                return _recorderPath;
            }
            set {
                _recorderPath = value;
            }
        }

        public App() {
            // Library setup and the experimental flag come before any page is built, because the
            // flag has to be set before RadioButton controls are created.
            Xamarin.Forms.DataGrid.DataGridComponent.Init();
            InitializeComponent();

            SvgImageSource.RegisterAssembly();

            Device.SetFlags(new List<string>(new[] {
                "RadioButton_Experimental"
            }));

            // Colours are stored as hex digits without a leading '#'. On UWP only the device type
            // is set, so TextColorCode and ColorBgCode read as "" there.
            ColorTapCode = "CCCCCC";
            // On a platform matching none of these cases, App_DeviceType stays unset and reads as
            // "".
            switch (Device.RuntimePlatform){
                case Device.iOS:
                    TextColorCode = "000000";
                    ColorBgCode = "C2E9FC";
                    App_DeviceType = "1";// iOS
                    break;
                case Device.Android:
                    TextColorCode = "000000";
                    ColorBgCode = "C2DEFC";
                    App_DeviceType = "2";// Android
                    break;
                case Device.UWP:
                    App_DeviceType = "3";// windows
                    break;
            }

            // The date is the launch day in the current culture's month names, not a build date,
            // so the same build shows a different version string on different days.
            App_Version = CrossDeviceInfo.Current.AppVersion + " (" + DateTime.Now.ToString("dd MMM yyyy") + ")";
            App_OS = CrossDeviceInfo.Current.Platform.ToString();
            // The device id and the OS name are joined with "|", so App_OS must be assigned first.
            App_DeviceName = CrossDeviceInfo.Current.Id + "|" + App_OS;

            // Only a missing URL1 marks a first run. If URL1 already exists but URL2 is missing,
            // URL2 is still seeded but SetDefaultData is skipped.
            bool isNewsert = false;
            if( AppGlobals.GL_URL_SETTINGS_GET("URL1")== null ) {
                isNewsert = true;
                var data1 = new GlobalDatabase.GL_URL_SETTINGS {
                    URL = "https://service-portal.example/",
                    URL_NAME = "URL1",
                    URL_TITLE = "VSP Portal Url",
                };
                AppGlobals.GL_URL_SETTINGS_SAVE(data1);
            }

            if (AppGlobals.GL_URL_SETTINGS_GET("URL2") == null) {
                var data2 = new GlobalDatabase.GL_URL_SETTINGS
                {
                    URL = "https://service-portal.example/api2/api",
                    URL_NAME = "URL2",
                    URL_TITLE = "VSP Api Url",
                };
                AppGlobals.GL_URL_SETTINGS_SAVE(data2);
            }
             
            if (isNewsert) {
                SetDefaultData();
            }

            // Runs on every launch, before the language is restored and before any page is built.
            SyncDataLanguageTranslate();
            var GLOBAL = AppGlobals.GLOBAL_INFO_GET_LAST_LOGIN();
            // Assigning stores the fallback value, but the Language getter still prefers the
            // current user's global record whenever one exists.
            if (GLOBAL != null){ Language = GLOBAL.LANGUAGE_CHOSE; }
            // Assigning these makes later reads of MainMenu and LoginPage return these same
            // instances instead of fresh ones, and the stored login page becomes the first screen.
            MainMenu = new ViewModels.vmMain();
            LoginPage = new vLogin();
            MainPage = LoginPage;
        }

        /// <summary>
        /// The lifecycle handlers are left empty, so start, sleep and resume do no app-level work
        /// here.
        /// </summary>
        protected override void OnStart() {

        }

        protected override void OnSleep() {
        }

        protected override void OnResume() {

        }


    }
}
