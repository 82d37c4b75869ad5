/*
 * Opens the Globals SQLite connection through the Xamarin.Forms dependency service and makes sure
 * each listed table exists before GlobalDBConn hands the connection out. The nested classes are
 * sqlite-net row types, and each class name becomes its table name. Most of them keep a local
 * auto-increment REC_ID next to fields tagged with MatchParent names, and several tags differ from
 * the property names. None of the tables declares a foreign key or a unique column. Related rows
 * share id or code values only by convention, and the code never checks them.
 */
using System;
using Xamarin.Forms;
using SQLite;
using static MivaRio.AppGlobals;

namespace MivaRio
{
    public class GlobalDatabase
    {
        private SQLiteConnection database;
        public GlobalDatabase()
        {
            // Each new instance asks the platform service for a connection under a different name
            // than AuditLogDatabase uses, and it reruns the table setup below.
            database = DependencyService.Get<iSQLite>().GetConnection("Globals");

            // The tables do not depend on one another, so their order does not matter. CreateTable
            // only adds what is missing, so existing rows survive. A new row class must be listed
            // here, or queries against it fail until its table exists.
            database.CreateTable<GLOBAL_INFO>();
            database.CreateTable<GL_URL_SETTINGS>();
            database.CreateTable<GL_COMMUNITY_URL_SETTINGS>();
            database.CreateTable<GL_PARAMETER>();
            database.CreateTable<GL_STATE>();
            database.CreateTable<GL_STATE_DISTRICT>();
            database.CreateTable<GL_CONTINGENT>();
            database.CreateTable<GL_DISTRICT>();
            database.CreateTable<GL_STATION>();
            database.CreateTable<GL_ANNOUNCEMENT>();
            database.CreateTable<GL_ADVERTISEMENT>();
            database.CreateTable<GL_ABOUTUS>();
            database.CreateTable<GL_LANGUAGE_TRANSLATE>();
            database.CreateTable<GL_CHECK_PERMISSION>();
            
        }

        /// <summary>
        /// Returns the one connection that this instance opened, so every caller shares it. Closing
        /// it through one caller affects all the others.
        /// </summary>
        public SQLiteConnection GlobalDBConn
        {
            get
            {
                return database;
            }
        }

        /*TABLE*/
        public class GLOBAL_INITIAL
        {
            /// <summary>
            /// INITIAL_DATE is kept as a string, unlike the DateTime audit fields. IS_ACTIVE and
            /// AUD_ACTION start with their defaults whenever an object is built in code.
            /// </summary>
            [PrimaryKey, AutoIncrement]
            public int GLOBAL_INITIAL_ID { get; set; }
            public string INITIAL_DATE { get; set; }
            public int IS_ACTIVE { get; set; } = 1;

            /*AUDIT*/
            public string AUD_ACTION { get; set; } = "Cipta Rekod";
            /// <summary>
            /// The initializer runs when the object is constructed. sqlite-net then overwrites it
            /// with the stored value when it reads a row, so only new objects get the current time.
            /// </summary>
            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// Holds login, device, token and language details in one row type. Both login dates
        /// default to the moment the object is built, so a new row starts with them equal.
        /// </summary>
        public class GLOBAL_INFO
        {
            [PrimaryKey, AutoIncrement]
            public int GLOBAL_INFO_ID { get; set; }

            public int USER_INFO_ID { get; set; }
            public string LOGIN_NAME { get; set; }
            public string PASSWORD { get; set; }

            public string PHONE_MODEL { get; set; }
            public string PHONE_NO_IMEI { get; set; }
            public string PHONE_NO_SIRI_SIM { get; set; }
            public string USER_TOKEN { get; set; }

            public string NOTIFICATION_TOKEN { get; set; }

            /// <summary>
            /// The default "BM" is also the name of a column in GL_LANGUAGE_TRANSLATE.
            /// </summary>
            public string LANGUAGE_CHOSE { get; set; } = "BM";
            public DateTime FIRST_LOGIN_DATE { get; set; } = DateTime.Now;
            public DateTime LAST_LOGIN_DATE { get; set; } = DateTime.Now;
            /// <summary>
            /// This int flag defaults to 0, while IS_ACTIVE defaults to 1.
            /// </summary>
            public int IS_STAY_ONLINE { get; set; }
            public int IS_ACTIVE { get; set; } = 1;
        }

        /// <summary>
        /// REC_ID is the local key, and PARAMETER_ID is just another column. Nothing makes
        /// PARAMETER_ID unique, so inserting the same parameter set twice without clearing the
        /// table leaves duplicate rows with new REC_IDs. The same applies to every class here keyed
        /// by REC_ID.
        /// </summary>
        public class GL_PARAMETER
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("PARAMETER_ID")]
            public int PARAMETER_ID { get; set; }

            [MatchParent("PARAMETER_CODE")]
            public string PARAMETER_CODE { get; set; }

            [MatchParent("PARAMETER_VALUE")]
            public string PARAMETER_VALUE { get; set; }

            [MatchParent("PARAMETER_TYPE")]
            public string PARAMETER_TYPE { get; set; }

            /// <summary>
            /// SORT carries no MatchParent tag and stays 0 unless it is set.
            /// </summary>
            public int SORT { get; set; }

            public int IS_DELETED { get; set; }

            /// <summary>
            /// This field has no initializer, so it is 0 unless it is set.
            /// </summary>
            public int AUD_ADD_USER_INFO_ID { get; set; }
            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            /// <summary>
            /// "Cipta Rekod" is only the default for objects built in code. Rows read back keep
            /// whatever was stored.
            /// </summary>
            public string AUD_ACTION { get; set; } = "Cipta Rekod";
            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// None of the fields has a MatchParent tag.
        /// </summary>
        public class GL_URL_SETTINGS
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            public string URL_TITLE { get; set; }
            public string URL_NAME { get; set; }
            public string URL { get; set; }

            public int IS_DELETED { get; set; }

            public int AUD_ADD_USER_INFO_ID { get; set; }
            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            /// <summary>
            /// AUD_MOD_DATE has no initializer, so it holds default(DateTime), which is
            /// DateTime.MinValue, until a modification sets it.
            /// </summary>
            public DateTime AUD_MOD_DATE { get; set; }
            public int AUD_MOD_USER_INFO_ID { get; set; }

            public string AUD_ACTION { get; set; } = "Cipta Rekod";
            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// COMMUNITY_ID is tagged "ID", so the tag and the column name differ. The other tags match
        /// their property names.
        /// </summary>
        public class GL_COMMUNITY_URL_SETTINGS
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("ID")]
            public int COMMUNITY_ID { get; set; }

            [MatchParent("TITLE")]
            public string TITLE { get; set; }

            [MatchParent("CODE")]
            public string CODE { get; set; }

            [MatchParent("NAME")]
            public string NAME { get; set; }

            [MatchParent("LINK")]
            public string LINK { get; set; }

            [MatchParent("IMAGE")]
            public string IMAGE { get; set; }

            public int IS_DELETED { get; set; }

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// Three tags differ from their properties: IpkId becomes STATE_ID, rcCode becomes
        /// STATE_CODE, and gambar becomes IMAGE. Renaming a property changes its column but not its
        /// tag.
        /// </summary>
        public class GL_STATE
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("IpkId")]
            public int STATE_ID { get; set; }

            [MatchParent("rcCode")]
            public string STATE_CODE { get; set; }

            [MatchParent("IpkName")]
            public string STATE_NAME { get; set; }

            [MatchParent("gambar")]
            public string IMAGE { get; set; }

            [MatchParent("keyword")]
            public string KEYWORD { get; set; }

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// STATE_ID shares its name with GL_STATE.STATE_ID, but its tag is IpkID, which differs in
        /// case from GL_STATE's IpkId tag. Any tag matching that compares case must respect this.
        /// </summary>
        public class GL_STATE_DISTRICT
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("IpdID")]
            public int DISTRICT_ID { get; set; }

            [MatchParent("IpkID")]
            public int STATE_ID { get; set; }

            [MatchParent("IpdCode")]
            public string DISTRICT_CODE { get; set; }

            [MatchParent("IpdName")]
            public string DISTRICT_NAME { get; set; }

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// LATITUDE and LONGITUDE are stored as strings, so callers must parse them before any
        /// numeric use. IS_ACTIVE defaults to 1 for new objects.
        /// </summary>
        public class GL_CONTINGENT
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("CONTINGENT_CODE")]
            public string CONTINGENT_CODE { get; set; }

            [MatchParent("CONTINGENT_NAME")]
            public string CONTINGENT_NAME { get; set; }

            [MatchParent("TITLE")]
            public string TITLE { get; set; }

            [MatchParent("ADDRESS")]
            public string ADDRESS { get; set; }

            [MatchParent("CONTACT_NO")]
            public string CONTACT_NO { get; set; }

            [MatchParent("FAX_NO")]
            public string FAX_NO { get; set; }

            [MatchParent("EMAIL")]
            public string EMAIL { get; set; }

            [MatchParent("LATITUDE")]
            public string LATITUDE { get; set; }

            [MatchParent("LONGITUDE")]
            public string LONGITUDE { get; set; }

            [MatchParent("IMAGE")]
            public string IMAGE { get; set; }

            [MatchParent("IS_ACTIVE")]
            public int IS_ACTIVE { get; set; } = 1;

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// CONTINGENT_CODE ties a district to a GL_CONTINGENT row only by an equal string value.
        /// Renaming a code in one table without the other breaks lookups.
        /// </summary>
        public class GL_DISTRICT
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("CONTINGENT_CODE")]
            public string CONTINGENT_CODE { get; set; }

            [MatchParent("DISTRICT_CODE")]
            public string DISTRICT_CODE { get; set; }

            [MatchParent("DISTRICT_NAME")]
            public string DISTRICT_NAME { get; set; }

            [MatchParent("TITLE")]
            public string TITLE { get; set; }

            [MatchParent("ADDRESS")]
            public string ADDRESS { get; set; }

            [MatchParent("CONTACT_NO")]
            public string CONTACT_NO { get; set; }

            [MatchParent("FAX_NO")]
            public string FAX_NO { get; set; }

            [MatchParent("EMAIL")]
            public string EMAIL { get; set; }

            [MatchParent("LATITUDE")]
            public string LATITUDE { get; set; }

            [MatchParent("LONGITUDE")]
            public string LONGITUDE { get; set; }

            [MatchParent("IMAGE")]
            public string IMAGE { get; set; }

            [MatchParent("IS_ACTIVE")]
            public int IS_ACTIVE { get; set; } = 1;

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// A station carries both CONTINGENT_CODE and DISTRICT_CODE. Filtering by district alone
        /// can therefore match districts that reuse the same code under different contingents.
        /// </summary>
        public class GL_STATION
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("CONTINGENT_CODE")]
            public string CONTINGENT_CODE { get; set; }

            [MatchParent("DISTRICT_CODE")]
            public string DISTRICT_CODE { get; set; }

            [MatchParent("STATION_CODE")]
            public string STATION_CODE { get; set; }

            [MatchParent("STATION_NAME")]
            public string STATION_NAME { get; set; }

            [MatchParent("TITLE")]
            public string TITLE { get; set; }

            [MatchParent("ADDRESS")]
            public string ADDRESS { get; set; }

            [MatchParent("CONTACT_NO")]
            public string CONTACT_NO { get; set; }

            [MatchParent("FAX_NO")]
            public string FAX_NO { get; set; }

            [MatchParent("EMAIL")]
            public string EMAIL { get; set; }

            [MatchParent("LATITUDE")]
            public string LATITUDE { get; set; }

            [MatchParent("LONGITUDE")]
            public string LONGITUDE { get; set; }

            [MatchParent("IMAGE")]
            public string IMAGE { get; set; }

            [MatchParent("IS_ACTIVE")]
            public int IS_ACTIVE { get; set; } = 1;

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// Titles and contents come in four language variants, marked by the suffixes _MY, _EN, _CH
        /// and _TM. STATUS defaults to 1.
        /// </summary>
        public class GL_ANNOUNCEMENT
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("ID")]
            public int ANNOUNCEMENT_ID { get; set; }

            /// <summary>
            /// ANNOUNCEMENT_DATE has no initializer, so it stays DateTime.MinValue unless it is
            /// set.
            /// </summary>
            [MatchParent("ANNOUNCEMENT_DATE")]
            public DateTime ANNOUNCEMENT_DATE { get; set; }

            [MatchParent("Author")]
            public string AUTHOR { get; set; }

            [MatchParent("Title_MY")]
            public string TITLE_MY { get; set; }

            [MatchParent("Title_EN")]
            public string TITLE_EN { get; set; }

            [MatchParent("Title_CH")]
            public string TITLE_CH { get; set; }

            [MatchParent("Title_TM")]
            public string TITLE_TM { get; set; }

            [MatchParent("Content_MY")]
            public string CONTENT_MY { get; set; }

            [MatchParent("Content_EN")]
            public string CONTENT_EN { get; set; }

            [MatchParent("Content_CH")]
            public string CONTENT_CH { get; set; }

            [MatchParent("Content_TM")]
            public string CONTENT_TM { get; set; }

            /// <summary>
            /// VALIDDATEFROM and VALIDDATETO have no initializer either. An unset pair is MinValue,
            /// and MinValue compares earlier than any real date.
            /// </summary>
            [MatchParent("ValidDateFrom")]
            public DateTime VALIDDATEFROM { get; set; }

            [MatchParent("ValidDateTo")]
            public DateTime VALIDDATETO { get; set; }

            [MatchParent("Status")]
            public int STATUS { get; set; } = 1;

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// Only the _MY and _EN variants exist here, unlike the four in GL_ANNOUNCEMENT. The date
        /// tag starts with a lower-case letter.
        /// </summary>
        public class GL_ADVERTISEMENT
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("ID")]
            public int ADVERTISEMENT_ID { get; set; }

            [MatchParent("advertisement_Date")]
            public DateTime ADVERTISEMENT_DATE { get; set; }

            [MatchParent("Author")]
            public string AUTHOR { get; set; }

            [MatchParent("Title_MY")]
            public string TITLE_MY { get; set; }

            [MatchParent("Title_EN")]
            public string TITLE_EN { get; set; }

            /// <summary>
            /// sqlite-net stores byte arrays as BLOB columns, so each row holds the full image
            /// bytes. Querying every row loads every image into memory.
            /// </summary>
            [MatchParent("Image_MY")]
            public byte[] IMAGE_MY { get; set; }

            [MatchParent("Image_EN")]
            public byte[] IMAGE_EN { get; set; }

            [MatchParent("ValidDateFrom")]
            public DateTime VALIDDATEFROM { get; set; }

            [MatchParent("ValidDateTo")]
            public DateTime VALIDDATETO { get; set; }

            [MatchParent("Status")]
            public int STATUS { get; set; } = 1;

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// The base TITLE and CONTENT have no suffix, while the other variants carry _EN, _CH or
        /// _TM. The flag is named ACTIVE rather than IS_ACTIVE and defaults to 1.
        /// </summary>
        public class GL_ABOUTUS
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("ABOUTUS_ID")]
            public int ABOUTUS_ID { get; set; }

            [MatchParent("TITLE")]
            public string TITLE { get; set; }

            [MatchParent("CONTENT")]
            public string CONTENT { get; set; }

            [MatchParent("TITLE_EN")]
            public string TITLE_EN { get; set; }

            [MatchParent("CONTENT_EN")]
            public string CONTENT_EN { get; set; }

            [MatchParent("TITLE_CH")]
            public string TITLE_CH { get; set; }

            [MatchParent("CONTENT_CH")]
            public string CONTENT_CH { get; set; }

            [MatchParent("TITLE_TM")]
            public string TITLE_TM { get; set; }

            [MatchParent("CONTENT_TM")]
            public string CONTENT_TM { get; set; }

            [MatchParent("SORT")]
            public int SORT { get; set; }

            [MatchParent("ACTIVE")]
            public int ACTIVE { get; set; } = 1;

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// Each row pairs a KEYWORD with one text column per language: BM, EN, CH and TM.
        /// </summary>
        public class GL_LANGUAGE_TRANSLATE
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }

            [MatchParent("ID")]
            public int LANGUAGE_TRANSLATE_ID { get; set; }

            [MatchParent("KeyWord")]
            public string KEYWORD { get; set; }

            [MatchParent("BM")]
            public string BM { get; set; }

            [MatchParent("EN")]
            public string EN { get; set; }

            [MatchParent("CH")]
            public string CH { get; set; }

            [MatchParent("TM")]
            public string TM { get; set; }

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }

        /// <summary>
        /// ACCEPTANCE is a Boolean, which sqlite-net stores as an integer, 0 or 1. The other flags
        /// in these tables are declared as int.
        /// </summary>
        public class GL_CHECK_PERMISSION
        {
            [PrimaryKey, AutoIncrement]
            public int REC_ID { get; set; }
            public string PERMISSION_NAME { get; set; }
            public Boolean ACCEPTANCE { get; set; }

            public int IS_DELETED { get; set; }

            public int AUD_ADD_USER_INFO_ID { get; set; }
            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            /// <summary>
            /// AUD_MOD_DATE stays DateTime.MinValue until it is set.
            /// </summary>
            public DateTime AUD_MOD_DATE { get; set; }
            public int AUD_MOD_USER_INFO_ID { get; set; }

            public string AUD_ACTION { get; set; } = "Cipta Rekod";
            public DateTime AUD_ACTION_DATE { get; set; } = DateTime.Now;
        }
    }
  }
