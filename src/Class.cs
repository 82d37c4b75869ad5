/*
 * Defines the data shapes the app exchanges with a web service, and the tables of its local SQLite
 * store. The GALVONEXParams classes are request bodies. GALVONEXResult and GALVONEXResultNo wrap
 * replies, and the GALVONEXData classes carry returned records. SQLiteDatabase opens one
 * connection through a platform iSQLite service and creates its tables. Its nested row classes
 * mirror some GALVONEXData classes, with MatchParent naming, for each column, the property of the
 * matching GALVONEXData class.
 */
using static MivaRio.AppGlobals;
using SQLite;
using System;

namespace MivaRio
{
    #region Webservices

    /// <summary>
    /// Has no members; its only constructor takes no arguments and does nothing.
    /// </summary>
    public class JSONDataClasses
    {
        public JSONDataClasses() { }
    }


    /// <summary>
    /// Login request holding membername and memberid in lower case, while GALVONEXParamsUser holds
    /// the same two values as MemberID and MemberName.
    /// </summary>
    public class GALVONEXParamsLogin
    {
        public String membername { get; set; }
        public String memberid { get; set; }
    }

    public class GALVONEXParamsUser
    {
        public String MemberID { get; set; }
        public String MemberName { get; set; }
    }

    /// <summary>
    /// Holds a phone number and an email as plain strings; GALVONEXParamsGetCode below has exactly
    /// the same two fields.
    /// </summary>
    public class GALVONEXParamsSemak//parameter semak pemohon
    {
        public string phoneno { get; set; }
        public string email { get; set; }
    }

    public class GALVONEXParamsGetCode//kod 
    {
        public string phoneno { get; set; }
        public string email { get; set; }
    }

    /// <summary>
    /// The timestamp is a string, not a DateTime, so its format is whatever the caller writes into
    /// it.
    /// </summary>
    public class GALVONEXParamsLastUpdate
    {
        public string LastUpdate { get; set; }
    }

    /// <summary>
    /// Adds MemberID to the same string LastUpdate that GALVONEXParamsLastUpdate carries alone.
    /// </summary>
    public class GALVONEXParamsTransaction
    {
        public string MemberID { get; set; }
        public string LastUpdate { get; set; }
    }

    /// <summary>
    /// RefNo is the same key carried by GALVONEXDataTransaction.RefNo and
    /// GALVONEXDataProgress.RefNo.
    /// </summary>
    public class GALVONEXParamsRefNo{
        public string RefNo { get; set; }
    }

    /// <summary>
    /// The position travels as two strings, not numbers, so its format (decimal separator,
    /// precision) is set by whoever fills them.
    /// </summary>
    public class GALVONEXParamsSendTransaction{//parameter tambah transaction baru

        public string code { get; set; }
        public string platform { get; set; }
        /// <summary>
        /// Spelled latitute and logitude here and in every request class with a position; when
        /// objects are serialized by property name, that spelling and case are the keys sent, so
        /// renaming changes the request.
        /// </summary>
        public string latitute { get; set; }
        public string logitude { get; set; }
        public string message { get; set; }
        public string address { get; set; }
        public string memberid { get; set; }
    }

    /// <summary>
    /// Same fields as GALVONEXParamsSendTransaction, plus the district, lot, floor and the device's
    /// current position, sent apart from the reported location.
    /// </summary>
    public class GALVONEXParamsSendAduan
    {//parameter tambah transaction baru

        public string code { get; set; }
        public string platform { get; set; }
        public string latitute { get; set; }
        public string logitude { get; set; }
        public string message { get; set; }
        public string address { get; set; }
        public string memberid { get; set; }
        
        /// <summary>
        /// ipdID is an int, the same type as GALVONEXDataStateDistrict.IpdID, while nolot and floor
        /// are free text.
        /// </summary>
        public int ipdID { get; set; }
        public string nolot { get; set; }
        public string floor { get; set; }
        public string latitutecurr { get; set; }
        public string logitudecurr { get; set; }
    }

    /// <summary>
    /// Uses os where the other transaction requests use platform, and has no address; its period is
    /// given by two DateTime values rather than strings.
    /// </summary>
    public class GALVONEXParamsSendBalikKampung
    {//parameter tambah transaction baru

        public string code { get; set; }
        public string os { get; set; }
        public string message { get; set; }
        public string memberid { get; set; }

        public int ipdID { get; set; }
        public DateTime dateFrom { get; set; }
        public DateTime dateTo { get; set; }
        public string latitutecurr { get; set; }
        public string logitudecurr { get; set; }
        public string latitute { get; set; }
        public string logitude { get; set; }
    }

    /// <summary>
    /// state and daerah are ints here, whereas GALVONEXDataMember returns STATE_CODE and
    /// DISTRICT_CODE as strings, so copying between the two needs a conversion.
    /// </summary>
    public class GALVONEXParamsRegister//parameter register
    {
        public string platform { get; set; }
        public string handphone { get; set; }
        public string email { get; set; }
        public string membername { get; set; }
        public int state { get; set; }
        public int daerah { get; set; }
        public string fullname { get; set; }
        public string identityno { get; set; }
        public string address { get; set; }
        public string tacNo { get; set; }
        public string latitute { get; set; }
        public string logitude { get; set; }        
            
    }

    /// <summary>
    /// Same fields as GALVONEXParamsRegister, except that memberID takes the place of platform.
    /// </summary>
    public class GALVONEXParamsUpdate//parameter update
    {
        public string memberID { get; set; }
        public string handphone { get; set; }
        public string email { get; set; }
        public string membername { get; set; }
        public int state { get; set; }
        public int daerah { get; set; }
        public string fullname { get; set; }
        public string identityno { get; set; }
        public string address { get; set; }
        public string tacNo { get; set; }
        public string latitute { get; set; }
        public string logitude { get; set; }
    }

    public class GALVONEXParamsFileName//parameter file name
    {
        public string filename { get; set; }
    }

    /// <summary>
    /// Describes one file: a name, a content type, an open FileStream and a location string.
    /// </summary>
    public class Media
    {
        public string name { get; set; }
        /// <summary>
        /// App.Translate runs each time a Media is constructed, so label1 keeps the language in
        /// effect at that moment and does not follow a later language change.
        /// </summary>
        public string label1 { get; set; } = App.Translate("Nama Fail");
        public string contexttype { get; set; }
        public System.IO.FileStream media { get; set; }
        public string filelocation { get; set; }
    }

    /// <summary>
    /// status and message are strings, and result is typed object, so its runtime type depends on
    /// the deserializer and callers must convert it before use.
    /// </summary>
    public class GALVONEXResult    
    {
        public string status { get; set; }
        public string message { get; set; }
        public object result { get; set; }
    }

    /// <summary>
    /// Like GALVONEXResult, but returns a string noaduan in place of a result object.
    /// </summary>
    public class GALVONEXResultNo
    {
        public string status { get; set; }
        public string message { get; set; }
        public string noaduan { get; set; }
    }

    /// <summary>
    /// Every one of these eleven properties is named by exactly one MatchParent attribute on
    /// SQLiteDatabase.USER_INFO.
    /// </summary>
    public class GALVONEXDataMember
    {
        public string USER_ID { get; set; }
        public string USER_NAME { get; set; }
        public string NAME { get; set; }
        public string IDENTITY_NO { get; set; }
        public string ADDRESS { get; set; }
        public string EMAIL { get; set; }
        public string STATE_CODE { get; set; }
        public string DISTRICT_CODE { get; set; }
        public string MOBILENO { get; set; }
        public string LAT { get; set; }//LAT field
        public string LNG { get; set; }//LNG field
    }

    /// <summary>
    /// Each of these thirteen property names appears in one MatchParent attribute on
    /// SQLiteDatabase.DB_TRANSACTION, where IpkID and IpdID become STATE_ID and DISTRICT_ID.
    /// </summary>
    public class GALVONEXDataTransaction
    {
        public string RefNo { get; set; }
        public int IpkID { get; set; }
        public int IpdID { get; set; }
        public string smsText { get; set; }
        public string Reply { get; set; }
        public DateTime RegisterDate { get; set; }
        public string Progress { get; set; }
        public int TypeID { get; set; }
        public string TypeName { get; set; }
        public int CategoryID { get; set; }
        /// <summary>
        /// mmsName and mmsType are single strings, stored locally as FILENAMELIST and FILENAMETYPE.
        /// </summary>
        public string mmsName { get; set; }
        public string mmsType { get; set; }
        public DateTime lateststatusdate { get; set; }
    }

    /// <summary>
    /// One progress entry keyed by RefNo; SQLiteDatabase.DB_TRANSACTION_PROGRESS maps all four
    /// properties one to one.
    /// </summary>
    public class GALVONEXDataProgress
    {
        public string RefNo { get; set; }
        public string Tindakan { get; set; }
        public DateTime FirstAction { get; set; }
        public string Progress { get; set; }
        
    }

    /// <summary>
    /// Title and content come in four language variants, suffixed MY, EN, CH and TM, and picking
    /// one is left to the code reading this object; ValidDateFrom and ValidDateTo bound the period
    /// it covers.
    /// </summary>
    public class GALVONEXDataAnnouncement
    {
        public int ID { get; set; }
        public DateTime Announcement_Date { get; set; }
        public string Author { get; set; }
        public string Title_MY { get; set; }
        public string Title_EN { get; set; }
        public string Title_CH { get; set; }
        public string Title_TM { get; set; }
        public string Content_MY { get; set; }
        public string Content_EN { get; set; }
        public string Content_CH { get; set; }
        public string Content_TM { get; set; }

        public DateTime ValidDateFrom { get; set; }
        public DateTime ValidDateTo { get; set; }
        public int Status { get; set; }
        public DateTime LastUpdatedDate { get; set; }
    }

    /// <summary>
    /// One row of a translation table: KeyWord plus its text in four languages. The Malay column is
    /// BM here, the same value App.Language is compared with in msgModule, while announcements use
    /// the suffix MY.
    /// </summary>
    public class GALVONEXDataLangaugeTranslate
    {
        public int ID { get; set; }
        public string KeyWord { get; set; }
        public string BM { get; set; }
        public string EN { get; set; }
        public string CH { get; set; }
        public string TM { get; set; }
        public DateTime LastUpdatedDate { get; set; }
    }

    /// <summary>
    /// Only MY and EN variants exist here, for both titles and images, unlike the four languages of
    /// GALVONEXDataAnnouncement.
    /// </summary>
    public class GALVONEXDataAdvertisement
    {
        public int ID { get; set; }
        public DateTime advertisement_Date { get; set; }
        public string Author { get; set; }
        public string Title_MY { get; set; }
        public string Title_EN { get; set; }

        /// <summary>
        /// The image files' bytes, sent as base64 text.
        /// </summary>
        public byte[] Image_MY { get; set; }
        /// <summary>
        /// Each image is held whole in memory as one array, so every advertisement in a list
        /// carries its full image data.
        /// </summary>
        public byte[] Image_EN { get; set; }
        public DateTime ValidDateFrom { get; set; }
        public DateTime ValidDateTo { get; set; }
        public int Status { get; set; }
        public DateTime LastUpdatedDate { get; set; }
    }

    public class GALVONEXDataCommunityURL
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Link { get; set; }
        public DateTime LastUpdatedDate { get; set; }
    }

    public class GALVONEXDataState
    {
        public int IpkId { get; set; }
        public string IpkName { get; set; }
        public string IpkCode { get; set; }
        public string rcCode { get; set; }
        public string gambar { get; set; }
        public string keyword { get; set; }
    }

    /// <summary>
    /// IpkID matches GALVONEXDataState.IpkId apart from case, and IpdID is the kind of value that
    /// GALVONEXParamsSendAduan and GALVONEXParamsSendBalikKampung send as ipdID.
    /// </summary>
    public class GALVONEXDataStateDistrict
    {
        public int IpdID { get; set; }
        public int IpkID { get; set; }
        public string IpdName { get; set; }
    }

    #endregion	


    #region Local

        /** This is the database connection class **/

        public class SQLiteDatabase
        {
            /// <summary>
            /// The single connection behind DBConn; it stays null when the constructor gets a null
            /// or empty file name.
            /// </summary>
            SQLite.SQLiteConnection database;

            public object i { get; private set; }

            /// <summary>
            /// Exposes the connection to the rest of the app; it is null unless the object was
            /// built with a non-empty file name.
            /// </summary>
            public SQLite.SQLiteConnection DBConn
            {
                get
                {
                    return database;
                }
            }
            /*constructor open a connection*/
            public SQLiteDatabase(string sqlitefilename)
            {
                // With a null or empty name, nothing is opened and no table is created, leaving
                // the object without a connection.
                if (!string.IsNullOrEmpty(sqlitefilename))
                {
                    //open or create a database by call iSQLite service.
                    database = Xamarin.Forms.DependencyService.Get<iSQLite>().GetConnection(sqlitefilename);
                    // Tables can only be created after GetConnection returns, and the platform
                    // project must register an iSQLite implementation for the Get call to find
                    // one. sqlite-net's CreateTable creates a table only when it is missing, so
                    // running it at every open keeps existing rows. Four tables are created here:
                    // USER_INFO, NOTIFICATION, ATTACHMENT and DB_TRANSACTION.
                    database.CreateTable<USER_INFO>();

                    /*Database Notification records*/
                    database.CreateTable<NOTIFICATION>();

                    /*Database Attachment record*/
                    database.CreateTable<ATTACHMENT>();

            //DB_TRANSACTION BELOW 
            database.CreateTable<SQLiteDatabase.DB_TRANSACTION>(SQLite.CreateFlags.None);

                }
            }

            #region USER_INFO
            /// <summary>
            /// User Information
            /// </summary>
            public class USER_INFO
            {
                /// <summary>
                /// sqlite-net fills USER_INFO_ID on insert. NOTIFICATION and ATTACHMENT point back
                /// to a user through their own USER_INFO_ID ints.
                /// </summary>
                [PrimaryKey, AutoIncrement]
                public int USER_INFO_ID { get; set; }

                /// <summary>
                /// MatchParent gives the GALVONEXDataMember property name to copy from. Here it differs
                /// from the column name: IDENTITY_NO goes to NEW_ID and MOBILENO goes to MOBILE_NO.
                /// </summary>
                [MatchParent("USER_ID")]
                public string USER_ID { get; set; }

                [MatchParent("USER_NAME")]
                public string USER_NAME { get; set; }

                [MatchParent("NAME")]
                public string NAME { get; set; }

                [MatchParent("IDENTITY_NO")]
                public string NEW_ID { get; set; }

                [MatchParent("ADDRESS")]
                public string ADDRESS { get; set; }

                [MatchParent("EMAIL")]
                public string EMAIL { get; set; }

                [MatchParent("STATE_CODE")]
                public string STATE_CODE { get; set; }

                [MatchParent("DISTRICT_CODE")]
                public string DISTRICT_CODE { get; set; }

                [MatchParent("MOBILENO")]
                public string MOBILE_NO { get; set; }

                /// <summary>
                /// LAT and LNG default to empty strings rather than null, so a row built without a
                /// position still stores text.
                /// </summary>
                [MatchParent("LAT")]
                public string LAT { get; set; } = "";

                [MatchParent("LNG")]
                public string LNG { get; set; } = "";

                /// <summary>
                /// Starts as BM, the value that the message classes compare App.Language with; any
                /// other value makes those messages English.
                /// </summary>
                public string LANGUAGE_CHOSE { get; set; } = "BM";

                public int IS_DELETED { get; set; }
                public int AUD_ADD_USERID { get; set; }
                /// <summary>
                /// These defaults are read from DateTime.Now, in local time, when the object is
                /// constructed, not when it is inserted, so a row built at 09:00 and saved at 09:05
                /// still records 09:00.
                /// </summary>
                public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;
                public string AUD_ACTION { get; set; } = "Cipta Rekod";
                public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
            }
            #endregion
        
        #region NOTIFICATION DOWNLOAD RECORD TO RECORD USER NOTIFICATION
        /// <summary>
        /// Notification
        /// </summary>
        public class NOTIFICATION
            {
                [PrimaryKey, AutoIncrement]
                public int NOTIFICATION_ID { get; set; }

                /// <summary>
                /// A plain int holding a USER_INFO_ID; the table declares no foreign key, so
                /// keeping the two consistent is up to the code that writes rows.
                /// </summary>
                public int USER_INFO_ID { get; set; }

                public string NOTIFICATION_CATEGORY { get; set; }

                public string NOTIFICATION_TYPE_ID { get; set; }

                public string NOTIFICATION_TYPE { get; set; }

                public string TITLE { get; set; }

                public string DESCRIPTION { get; set; }

                public string PRIORITY { get; set; }

                /// <summary>
                /// DATE_CREATED, START_DATE and END_DATE are strings, so comparing them as dates
                /// depends on the format they were written in, while the AUD_ columns are DateTime.
                /// </summary>
                public string DATE_CREATED { get; set; }

                public string INFORMER { get; set; }

                public string START_DATE { get; set; }

                public string END_DATE { get; set; }

                public int IS_READ { get; set; }

                public int IS_DELETED { get; set; }

                public int AUD_ADD_USERID { get; set; }

                /// <summary>
                /// Same construction-time defaults as USER_INFO; AUD_ACTION starts as NEW MESSAGE.
                /// </summary>
                public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

                public string AUD_ACTION { get; set; } = "NEW MESSAGE";

                public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;

                /// <summary>
                /// Has no initializer, so until it is set it holds DateTime.MinValue.
                /// </summary>
                public DateTime AUD_MOD_DATE { get; set; }

                public int AUD_MOD_USERID { get; set; }
            }
        #endregion

        #region ATTACHMENT
        /// <summary>
        /// Attachment
        /// </summary>
        public class ATTACHMENT
            {
                [PrimaryKey, AutoIncrement]
                public int ATTACHMENT_ID { get; set; }

                public int USER_INFO_ID { get; set; }

                public int MASTER_KEY_ID { get; set; }

                public int KEY_STRING { get; set; }

                /// <summary>
                /// Whole file contents are kept in the row as a blob.
                /// </summary>
                public byte[] ITEMDATA { get; set; }

                /// <summary>
                /// sqlite-net stores enum columns as their integer value unless told otherwise, so
                /// this column holds the MediaType number.
                /// </summary>
                public MediaType MEDIATYPE { get; set; }

                public int AUD_ADD_USERID { get; set; }

                public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

                public string AUD_ACTION { get; set; } = "DOWNLOAD";

                public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
            }

            /// <summary>
            /// Media Type Enumeration
            /// </summary>
            public enum MediaType
            {
                /// <summary>
                /// Values are fixed explicitly from 0 to 9. Stored rows hold these numbers, so
                /// renumbering or reordering would change how existing attachments are read. JPG
                /// and JPEG are separate members.
                /// </summary>
                PDF = 0,
                JPG = 1,
                JPEG = 2,
                GIF = 3,
                BMP = 4,
                PNG = 5,
                DOC = 6,
                DOCX = 7,
                XLS = 8,
                XLSX = 9
            }
        #endregion

        /* Table Transaction yang sepatutnya menyunggung data transaction utk offline*/
        public class DB_TRANSACTION
            {
                /// <summary>
                /// ID is this table's own key; nothing here makes REFNO unique, so inserting the
                /// same RefNo twice gives two rows.
                /// </summary>
                [PrimaryKey, AutoIncrement]
                public int ID { get; set; }

                [MatchParent("RefNo")]
                public string REFNO { get; set; }

                /// <summary>
                /// IpkID and IpdID arrive under state and district names: STATE_ID and DISTRICT_ID.
                /// </summary>
                [MatchParent("IpkID")]
                public int STATE_ID { get; set; }

                [MatchParent("IpdID")]
                public int DISTRICT_ID { get; set; }

                [MatchParent("smsText")]
                public string SMSTEXT { get; set; }

                [MatchParent("Reply")]
                public string REPLY { get; set; }

                [MatchParent("RegisterDate")]
                public DateTime REGISTERDATE { get; set; }

                [MatchParent("Progress")]
                public string PROGRESS { get; set; }

                [MatchParent("TypeID")]
                public int TYPEID { get; set; }

                [MatchParent("TypeName")]
                public string TYPENAME { get; set; }

                [MatchParent("CategoryID")]
                public int CATEGORYID { get; set; }

                [MatchParent("mmsName")]
                public string FILENAMELIST { get; set; }

                [MatchParent("mmsType")]
                public string FILENAMETYPE { get; set; }

                [MatchParent("lateststatusdate")]
                public DateTime STATUSDATE { get; set; }
                /// <summary>
                /// IS_ACTIVE starts at 1 on every new row, and both audit dates take DateTime.Now
                /// at construction.
                /// </summary>
                public int IS_ACTIVE { get; set; } = 1;
                public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;
                public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
            }
                /// <summary>
        /// Transaction progress
        /// </summary>
        public class DB_TRANSACTION_PROGRESS
        {
            /// <summary>
            /// This class has no PrimaryKey and is not among the tables the constructor creates.
            /// </summary>
            [MatchParent("RefNo")]
            public string REFNO { get; set; }

            [MatchParent("Tindakan")]
            public string TINDAKAN { get; set; }

            [MatchParent("FirstAction")]
            public DateTime FIRSTACTION { get; set; }

            [MatchParent("Progress")]
            public string PROGRESS { get; set; }

        }


    }

    #endregion	
}
