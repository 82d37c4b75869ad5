/*
 * Wraps the app's local SQLite tables, and a few shared helpers, in static methods. Global tables
 * go through App.GlobalDatabase.GlobalDBConn and the member's tables through App.Database.DBConn.
 * Both connections are read again on each call, so they must be set before any method here runs.
 * Every SAVE goes through Save, which picks insert or update from a key the caller names. The
 * DATE_MAX methods give the newest AUD_ACTION_DATE of a table. PropertyMatcher copies matching
 * properties from a service reply into a local record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using SQLite;
using Xamarin.Essentials;
using static MivaRio.GlobalDatabase;
using static MivaRio.SQLiteDatabase;

namespace MivaRio
{
    /// <summary>
    /// The app's shared helpers and its data access. GL_* tables and GLOBAL_INFO live in the "Globals"
    /// database; USER_INFO and DB_TRANSACTION in the per-user database named by App.IDENTITY_NO.
    /// A SAVE inserts a record whose key is 0 and updates it otherwise, and returns the rows written.
    /// </summary>
    public static class AppGlobals
    {
        /// <summary>
        /// Names the property of the parent object (a service reply) that PropertyMatcher copies into
        /// the property carrying this attribute.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class MatchParentAttribute : Attribute
        {
            /// <summary>
            /// Stores the name as given. Nothing here checks that the parent type has such a
            /// property; PropertyMatcher just skips the pair when it does not.
            /// </summary>
            public MatchParentAttribute(string parentPropertyName)
            {
                ParentPropertyName = parentPropertyName;
            }

            public string ParentPropertyName { get; }
        }

        /// <summary>
        /// Copies each settable property of the child from the parent property of the name its
        /// [MatchParent] gives (else of its own name) when both have the same type. Properties with no
        /// counterpart keep their value; a null parent copies nothing.
        /// </summary>
        public static class PropertyMatcher<TParent, TChild> where TParent : class where TChild : class
        {
            /// <summary>
            /// Built once for each TParent/TChild pair, because a generic type's static fields
            /// belong to each closed type. A child property is paired only if it is writable, the
            /// named parent property exists and is readable, and both types are the same. An int
            /// child and an int? parent, for example, are not paired.
            /// </summary>
            static readonly List<KeyValuePair<PropertyInfo, PropertyInfo>> pairs =
                (from child in typeof(TChild).GetProperties()
                 where child.CanWrite
                 let name = child.GetCustomAttribute<MatchParentAttribute>()?.ParentPropertyName ?? child.Name
                 let parent = typeof(TParent).GetProperty(name)
                 where parent != null && parent.CanRead && parent.PropertyType == child.PropertyType
                 select new KeyValuePair<PropertyInfo, PropertyInfo>(parent, child)).ToList();

            public static void GenerateMatchedObject(TParent parent, TChild child)
            {
                // A null reply leaves every property of the child as it was.
                if (parent == null) return;
                // Copies each value by reflection. Reference-type values end up shared between
                // parent and child, not cloned.
                foreach (var pair in pairs)
                    pair.Value.SetValue(child, pair.Key.GetValue(parent));
            }
        }

        /// <summary>
        /// These are expression-bodied properties, so each call reads App's connection at that
        /// moment. Replacing App.Database points later calls at the new database.
        /// </summary>
        static SQLiteConnection Globals => App.GlobalDatabase.GlobalDBConn;
        static SQLiteConnection UserDB => App.Database.DBConn;

        /// <summary>
        /// Only the key chooses between insert and update. For example, a GL_STATE with REC_ID 0 is
        /// inserted, while one with REC_ID 7 is updated. Update itself finds the row by the
        /// record's primary-key column.
        /// </summary>
        static int Save<T>(SQLiteConnection connection, T record, int key) =>
            key == 0 ? connection.Insert(record) : connection.Update(record);

        /// <summary>The latest sync stamp; DateTime.MinValue for a table that was never synced.</summary>
        static DateTime DateMax(IEnumerable<DateTime> dates) => dates.DefaultIfEmpty(DateTime.MinValue).Max();

        #region Language and location

        /// <summary>The translation of the keyword in App.Language, else the keyword itself.</summary>
        public static string TRANSLATE(string keyWord)
        {
            // Keywords are compared by SQLite's text equality, which is case-sensitive, so "batal"
            // does not find a row stored as "Batal".
            var row = Globals.Table<GL_LANGUAGE_TRANSLATE>().Where(x => x.KEYWORD == keyWord).FirstOrDefault();
            string text = null;
            // Any language code other than EN, CH or TM, null included, reads the BM column.
            switch (App.Language)
            {
                case "EN": text = row?.EN; break;
                case "CH": text = row?.CH; break;
                case "TM": text = row?.TM; break;
                default: text = row?.BM; break;
            }
            // A missing row, or a null or empty cell for the language, gives back the keyword. For
            // example, a row whose CH cell is empty returns the keyword while App.Language is
            // "CH".
            return string.IsNullOrEmpty(text) ? keyWord : text;
        }

        /// <summary>Writes the device position into App.Latitude and App.Longitude; leaves them as they are when it has none.</summary>
        public static async Task UpdateLocation()
        {
            try
            {
                // If there is no location, the stored coordinates are left unchanged.
                var location = await Geolocation.GetLocationAsync();
                if (location == null) return;
                // ToString uses the current culture, so under a culture with a decimal comma the
                // text is "3,139" rather than "3.139".
                App.Latitude = location.Latitude.ToString();
                App.Longitude = location.Longitude.ToString();
            }
            catch (Exception ex)
            {
                // Any failure is kept as its message instead of thrown, and the earlier
                // coordinates stay.
                App.Geolocation_Message = ex.Message;
            }
        }

        public static GL_LANGUAGE_TRANSLATE GL_LANGUAGE_TRANSLATE_GET(int id) =>
            Globals.Table<GL_LANGUAGE_TRANSLATE>().Where(x => x.LANGUAGE_TRANSLATE_ID == id).FirstOrDefault();

        /// <summary>
        /// Takes the maximum over every row, whatever its language.
        /// </summary>
        public static DateTime GL_LANGUAGE_TRANSLATE_GET_DATE_MAX() =>
            DateMax(Globals.Table<GL_LANGUAGE_TRANSLATE>().Select(x => x.AUD_ACTION_DATE));

        /// <summary>
        /// The row's REC_ID decides insert or update, not the LANGUAGE_TRANSLATE_ID that
        /// GL_LANGUAGE_TRANSLATE_GET looks up.
        /// </summary>
        public static int GL_LANGUAGE_TRANSLATE_SAVE(GL_LANGUAGE_TRANSLATE record) => Save(Globals, record, record.REC_ID);

        #endregion

        #region GLOBAL_INFO (login names are stored trimmed and upper-case)

        public static GLOBAL_INFO GLOBAL_INFO_GET(string loginName)
        {
            // The name is normalised the way it is stored, so " ali " and "ALI" find the same row.
            var name = loginName?.Trim().ToUpper();
            return Globals.Table<GLOBAL_INFO>().Where(x => x.LOGIN_NAME == name).FirstOrDefault();
        }

        public static int GLOBAL_INFO_GET_COUNT(string loginName)
        {
            var name = loginName?.Trim().ToUpper();
            // SQLite does the counting; a result above 1 means the same login name is stored more
            // than once.
            return Globals.Table<GLOBAL_INFO>().Where(x => x.LOGIN_NAME == name).Count();
        }

        /// <summary>The record that stays signed in; an empty record when there is none.</summary>
        public static GLOBAL_INFO GLOBAL_INFO_GET_IS_STAY_ONLINE() =>
            Globals.Table<GLOBAL_INFO>().Where(x => x.IS_STAY_ONLINE == 1).OrderByDescending(x => x.LAST_LOGIN_DATE).FirstOrDefault() ?? new GLOBAL_INFO();

        /// <summary>
        /// Gives null when the table is empty, unlike the stay-online lookup, which gives an empty
        /// record. When two rows share a date, SQLite decides which one comes first.
        /// </summary>
        public static GLOBAL_INFO GLOBAL_INFO_GET_LAST_LOGIN() =>
            Globals.Table<GLOBAL_INFO>().OrderByDescending(x => x.LAST_LOGIN_DATE).FirstOrDefault();

        /// <summary>
        /// LOGIN_NAME is saved exactly as given. The GET methods search only for the trimmed
        /// upper-case form, so the record must already hold it.
        /// </summary>
        public static int GLOBAL_INFO_SAVE(GLOBAL_INFO record) => Save(Globals, record, record.GLOBAL_INFO_ID);

        #endregion

        #region URL settings and permissions

        /// <summary>
        /// Names are matched exactly, and the result is null when no setting has that name. If a
        /// name is stored twice, the first row SQLite returns wins.
        /// </summary>
        public static GL_URL_SETTINGS GL_URL_SETTINGS_GET(string urlName) =>
            Globals.Table<GL_URL_SETTINGS>().Where(x => x.URL_NAME == urlName).FirstOrDefault();

        public static int GL_URL_SETTINGS_GET_COUNT() => Globals.Table<GL_URL_SETTINGS>().Count();

        public static int GL_URL_SETTINGS_SAVE(GL_URL_SETTINGS record) => Save(Globals, record, record.REC_ID);

        /// <summary>
        /// Returns the number of rows removed.
        /// </summary>
        public static int GL_URL_SETTINGS_DELETE_ALL() => Globals.DeleteAll<GL_URL_SETTINGS>();

        /// <summary>
        /// A count above zero means a row for that permission name has been stored.
        /// </summary>
        public static int GL_CHECK_PERMISSION_GET_COUNT(string permissionName) =>
            Globals.Table<GL_CHECK_PERMISSION>().Where(x => x.PERMISSION_NAME == permissionName).Count();

        public static int GL_CHECK_PERMISSION_SAVE(GL_CHECK_PERMISSION record) => Save(Globals, record, record.REC_ID);

        #endregion

        #region States and districts

        public static GL_STATE GL_STATE_GET(int stateId) =>
            Globals.Table<GL_STATE>().Where(x => x.STATE_ID == stateId).FirstOrDefault();

        /// <summary>
        /// Needs the exact stored name, while GL_STATE_BY_GET_KEYWORD matches names anywhere in
        /// free text and ignores case.
        /// </summary>
        public static GL_STATE GL_STATE_GET(string stateName) =>
            Globals.Table<GL_STATE>().Where(x => x.STATE_NAME == stateName).FirstOrDefault();

        public static GL_STATE GL_STATE_GET_CODE(string stateCode) =>
            Globals.Table<GL_STATE>().Where(x => x.STATE_CODE == stateCode).FirstOrDefault();

        /// <summary>
        /// Sorting by STATE_ID fixes the order in which GL_STATE_BY_GET_KEYWORD tests the states.
        /// </summary>
        public static IList<GL_STATE> GL_STATE_GET_ALL() => Globals.Table<GL_STATE>().OrderBy(x => x.STATE_ID).ToList();

        /// <summary>The keyword of the state whose name the address mentions; null when none does.</summary>
        public static string GL_STATE_BY_GET_KEYWORD(string address)
        {
            // A null or empty address returns before any query runs.
            if (string.IsNullOrEmpty(address)) return null;
            // Loads every state, then takes the first, by STATE_ID, whose name appears anywhere in
            // the address, ignoring case. For example, "12 Jalan Ampang, KUALA LUMPUR" matches a
            // state named "Kuala Lumpur". When several names appear in the address, the lowest
            // STATE_ID wins. Empty names are skipped, because IndexOf finds "" in every address.
            return GL_STATE_GET_ALL().FirstOrDefault(x => !string.IsNullOrEmpty(x.STATE_NAME)
                && address.IndexOf(x.STATE_NAME, StringComparison.OrdinalIgnoreCase) >= 0)?.KEYWORD;
        }

        public static int GL_STATE_SAVE(GL_STATE record) => Save(Globals, record, record.REC_ID);

        public static int GL_STATE_DELETE_ALL() => Globals.DeleteAll<GL_STATE>();

        public static GL_STATE_DISTRICT GL_STATE_DISTRICT_GET(int stateId, int districtId) =>
            Globals.Table<GL_STATE_DISTRICT>().Where(x => x.STATE_ID == stateId && x.DISTRICT_ID == districtId).FirstOrDefault();

        /// <summary>
        /// The district name must match exactly, and only within the given state.
        /// </summary>
        public static GL_STATE_DISTRICT GL_STATE_DISTRICT_GET(int stateId, string districtName) =>
            Globals.Table<GL_STATE_DISTRICT>().Where(x => x.STATE_ID == stateId && x.DISTRICT_NAME == districtName).FirstOrDefault();

        /// <summary>
        /// Sorted by name, so the districts come out in alphabetical order.
        /// </summary>
        public static IList<GL_STATE_DISTRICT> GL_STATE_DISTRICT_GET_STATE_ID(int stateId) =>
            Globals.Table<GL_STATE_DISTRICT>().Where(x => x.STATE_ID == stateId).OrderBy(x => x.DISTRICT_NAME).ToList();

        public static int GL_STATE_DISTRICT_SAVE(GL_STATE_DISTRICT record) => Save(Globals, record, record.REC_ID);

        public static int GL_STATE_DISTRICT_DELETE_ALL() => Globals.DeleteAll<GL_STATE_DISTRICT>();

        #endregion

        #region Police offices and about us

        public static GL_CONTINGENT GL_CONTINGENT_GET(string contingentCode) =>
            Globals.Table<GL_CONTINGENT>().Where(x => x.CONTINGENT_CODE == contingentCode).FirstOrDefault();

        /// <summary>
        /// Counts every contingent row; no filter is applied.
        /// </summary>
        public static int GL_CONTINGENT_GET_COUNT() => Globals.Table<GL_CONTINGENT>().Count();

        public static int GL_CONTINGENT_SAVE(GL_CONTINGENT record) => Save(Globals, record, record.REC_ID);

        /// <summary>
        /// Districts of one contingent, sorted by name.
        /// </summary>
        public static IList<GL_DISTRICT> GL_DISTRICT_GET_BY_CONTINGENT_CODE(string contingentCode) =>
            Globals.Table<GL_DISTRICT>().Where(x => x.CONTINGENT_CODE == contingentCode).OrderBy(x => x.DISTRICT_NAME).ToList();

        public static int GL_DISTRICT_SAVE(GL_DISTRICT record) => Save(Globals, record, record.REC_ID);

        /// <summary>
        /// Stations of one contingent, sorted by name.
        /// </summary>
        public static IList<GL_STATION> GL_STATION_GET_BY_CONTINGENT_CODE(string contingentCode) =>
            Globals.Table<GL_STATION>().Where(x => x.CONTINGENT_CODE == contingentCode).OrderBy(x => x.STATION_NAME).ToList();

        public static int GL_STATION_SAVE(GL_STATION record) => Save(Globals, record, record.REC_ID);

        public static GL_ABOUTUS GL_ABOUTUS_GET(int aboutUsId) =>
            Globals.Table<GL_ABOUTUS>().Where(x => x.ABOUTUS_ID == aboutUsId).FirstOrDefault();

        public static int GL_ABOUTUS_SAVE(GL_ABOUTUS record) => Save(Globals, record, record.REC_ID);

        #endregion

        #region Announcements and banners

        public static GL_ANNOUNCEMENT GL_ANNOUNCEMENT_GET(int id) =>
            Globals.Table<GL_ANNOUNCEMENT>().Where(x => x.ANNOUNCEMENT_ID == id).FirstOrDefault();

        /// <summary>
        /// Newest ANNOUNCEMENT_DATE first; there is no status filter, so every stored announcement
        /// is listed.
        /// </summary>
        public static IList<GL_ANNOUNCEMENT> GL_ANNOUNCEMENT_GET_ALL() =>
            Globals.Table<GL_ANNOUNCEMENT>().OrderByDescending(x => x.ANNOUNCEMENT_DATE).ToList();

        /// <summary>
        /// The newest AUD_ACTION_DATE over all announcements, or DateTime.MinValue when there are
        /// none.
        /// </summary>
        public static DateTime GL_ANNOUNCEMENT_GET_DATE_MAX() => DateMax(Globals.Table<GL_ANNOUNCEMENT>().Select(x => x.AUD_ACTION_DATE));

        public static int GL_ANNOUNCEMENT_SAVE(GL_ANNOUNCEMENT record) => Save(Globals, record, record.REC_ID);

        public static GL_ADVERTISEMENT GL_ADVERTISEMENT_GET(int id) =>
            Globals.Table<GL_ADVERTISEMENT>().Where(x => x.ADVERTISEMENT_ID == id).FirstOrDefault();

        /// <summary>The banner stored under the file name; its row holds the file's full local path.</summary>
        public static GL_ADVERTISEMENT GL_ADVERTISEMENT_GET_BY_NAME(string fileName) =>
            Globals.Table<GL_ADVERTISEMENT>().ToList().FirstOrDefault(x => Path.GetFileName(x.TITLE_MY ?? "") == fileName);

        /// <summary>The banners still listed (STATUS 1).</summary>
        public static IList<GL_ADVERTISEMENT> GL_ADVERTISEMENT_GET_ALL() =>
            Globals.Table<GL_ADVERTISEMENT>().Where(x => x.STATUS == 1).ToList();

        /// <summary>
        /// Takes every banner into account, whatever its STATUS. Unlike GL_ADVERTISEMENT_GET_ALL,
        /// delisted rows still raise this date.
        /// </summary>
        public static DateTime GL_ADVERTISEMENT_GET_DATE_MAX() => DateMax(Globals.Table<GL_ADVERTISEMENT>().Select(x => x.AUD_ACTION_DATE));

        public static int GL_ADVERTISEMENT_SAVE(GL_ADVERTISEMENT record) => Save(Globals, record, record.REC_ID);

        #endregion

        #region The member's own data

        public static SQLiteDatabase.USER_INFO USER_INFO_GET(string userName)
        {
            // The same trimming and upper-casing as the GLOBAL_INFO lookups, applied in the
            // member's database.
            var name = userName?.Trim().ToUpper();
            return UserDB.Table<SQLiteDatabase.USER_INFO>().Where(x => x.USER_NAME == name).FirstOrDefault();
        }

        public static int USER_INFO_GET_COUNT(string userName)
        {
            var name = userName?.Trim().ToUpper();
            // A count above 1 means the user name is stored more than once in this database.
            return UserDB.Table<SQLiteDatabase.USER_INFO>().Where(x => x.USER_NAME == name).Count();
        }

        /// <summary>
        /// Keyed on USER_INFO_ID; 0 inserts a new row.
        /// </summary>
        public static int USER_INFO_SAVE(SQLiteDatabase.USER_INFO record) => Save(UserDB, record, record.USER_INFO_ID);

        /// <summary>The transaction of the reference number, whatever its category and even when removed.</summary>
        public static DB_TRANSACTION DB_TRANSACTION_GET(string refNo) =>
            UserDB.Table<DB_TRANSACTION>().Where(x => x.REFNO == refNo).FirstOrDefault();

        /// <summary>The transactions of the category that the member has not removed, newest first.</summary>
        public static IList<DB_TRANSACTION> DB_TRANSACTION_GET_AL_BY_CATEGORY(int categoryId) =>
            UserDB.Table<DB_TRANSACTION>().Where(x => x.CATEGORYID == categoryId && x.IS_ACTIVE != (int)Util.StatusActive.UpdatedRec).OrderByDescending(x => x.REGISTERDATE).ToList();

        /// <summary>
        /// Takes rows of the category whatever their IS_ACTIVE, so removed transactions still
        /// count. A category with no rows gives DateTime.MinValue.
        /// </summary>
        public static DateTime DB_TRANSACTION_GET_DATE_MAX(int categoryId) =>
            DateMax(UserDB.Table<DB_TRANSACTION>().Where(x => x.CATEGORYID == categoryId).Select(x => x.AUD_ACTION_DATE));

        /// <summary>
        /// Keyed on ID, so a transaction with ID 0 is inserted as a new row.
        /// </summary>
        public static int DB_TRANSACTION_SAVE(DB_TRANSACTION record) => Save(UserDB, record, record.ID);

        #endregion
    }
}
