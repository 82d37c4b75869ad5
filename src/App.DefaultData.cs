/*
 * Seeds two record sets held through AppGlobals: a list of states, and a list of districts that
 * point back to those states by STATE_ID. Each set is first cleared with a delete-all call, and
 * then every record is written with the same fixed audit dates. A save that returns 0 flips the
 * shared Save flag to false and appends that record's ID to the Result text. The district block
 * runs only while Save is still true, so one failed state save skips all district work. Save never
 * goes back to true, and any failure in either block ends with the URL settings being deleted.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PCLStorage;
using Rg.Plugins.Popup.Extensions;
using Font = Xamarin.Forms.Font;

namespace MivaRio
{
    public partial class App : Application
    {
        /// <summary>
        /// Private instance method with no parameters and no return value. Callers can see an
        /// outcome only through side effects, because Save and Result are locals. Each call that
        /// reaches a block deletes that whole set before saving, so the set is never appended to as
        /// part of the same run. The order is fixed: states, then districts, then the failure
        /// check. Every district's STATE_ID refers to a state record saved in the first block.
        /// </summary>
        private void SetDefaultData()
        {
            //----------------------------//
            //         GlobalState        //
            //----------------------------//
            bool Save = true;
            // Failure log built by concatenation. Each failed save adds a newline and then a label
            // with the ID, so a non-empty Result always starts with a newline. Example: if state
            // saves 3 and 7 both return 0, Result becomes NewLine + "GL STATE - 3" + NewLine + "GL
            // STATE - 7".
            string Result = "";
            // Save was set to true just above, so this first block runs on every call. Later
            // blocks test the same flag after it may have changed.
            if (Save)
            {
                // The whole list is built in memory before the delete below is called. The save
                // loop therefore walks one complete set of 15 records, STATE_ID 1 to 15, each
                // appearing once.
                List<GlobalDatabase.GL_STATE> L_GlobalState = new List<GlobalDatabase.GL_STATE>();
                // The only entry whose STATE_CODE and KEYWORD are both empty strings. No district
                // record below uses STATE_ID 1, so this state has no children in the district set.
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 1, STATE_NAME = "Bukit Aman", STATE_CODE = "", IMAGE = "vspsmall", KEYWORD = "" });
                // From here on, each entry has a four-digit STATE_CODE and a non-empty KEYWORD.
                // STATE_ID order and STATE_CODE order differ, so code that maps one to the other
                // must look up the record rather than compute the mapping.
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 2, STATE_NAME = "Johor", STATE_CODE = "1001", IMAGE = "negeri_johor", KEYWORD = "POLISJHR" });
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 3, STATE_NAME = "Kedah", STATE_CODE = "1002", IMAGE = "negeri_kedah", KEYWORD = "POLISKD" });
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 4, STATE_NAME = "Kelantan", STATE_CODE = "1003", IMAGE = "negeri_kelantan", KEYWORD = "POLISKN" });
                // An example of the order mismatch: this entry has STATE_ID 5 but STATE_CODE 1013,
                // while the next entry, STATE_ID 6, has 1004.
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 5, STATE_NAME = "Kuala Lumpur", STATE_CODE = "1013", IMAGE = "negeri_kuala_lumpur", KEYWORD = "POLISKL" });
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 6, STATE_NAME = "Melaka", STATE_CODE = "1004", IMAGE = "negeri_melaka", KEYWORD = "POLISMK" });
                // IMAGE values are stored exactly as written. Most are negeri_ plus a name, but
                // this one and the Pulau Pinang entry do not follow STATE_NAME word for word, so
                // IMAGE cannot be derived from STATE_NAME.
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 7, STATE_NAME = "Negeri Sembilan", STATE_CODE = "1005", IMAGE = "negeri_sembilan", KEYWORD = "POLISNS" });
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 8, STATE_NAME = "Pahang", STATE_CODE = "1006", IMAGE = "negeri_pahang", KEYWORD = "POLISPHG" });
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 9, STATE_NAME = "Perak", STATE_CODE = "1007", IMAGE = "negeri_perak", KEYWORD = "POLISPK" });
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 10, STATE_NAME = "Perlis", STATE_CODE = "1008", IMAGE = "negeri_perlis", KEYWORD = "POLISPS" });
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 11, STATE_NAME = "Pulau Pinang", STATE_CODE = "1009", IMAGE = "negeri_penang", KEYWORD = "POLISPG" });
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 12, STATE_NAME = "Sabah", STATE_CODE = "1010", IMAGE = "negeri_sabah", KEYWORD = "POLISSBH" });
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 13, STATE_NAME = "Sarawak", STATE_CODE = "1011", IMAGE = "negeri_sarawak", KEYWORD = "POLISSWK" });
                // STATE_ID 14 gets 1014 and STATE_ID 15 gets 1012. Across the 14 coded entries,
                // each code from 1001 to 1014 is used exactly once, but not in STATE_ID order.
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 14, STATE_NAME = "Selangor", STATE_CODE = "1014", IMAGE = "negeri_selangor", KEYWORD = "POLISSEL" });
                // Last entry, and 15 is the highest STATE_ID that any district below refers to.
                L_GlobalState.Add(new GlobalDatabase.GL_STATE { STATE_ID = 15, STATE_NAME = "Terengganu", STATE_CODE = "1012", IMAGE = "negeri_terengganu", KEYWORD = "POLISTRG" });

                // Called before any save, so the saves write into an emptied set. Its return value
                // is ignored, so a failing delete neither stops the loop nor sets Save to false.
                AppGlobals.GL_STATE_DELETE_ALL();
                // Saves one record at a time in list order. A failed save does not break the loop,
                // so later records are still tried and each failure gets its own line in Result.
                foreach (var RECORD in L_GlobalState)
                {
                    // Both audit fields get the same fixed constant on every record, so the seeded
                    // rows carry identical audit dates no matter when this runs.
                    RECORD.AUD_ACTION_DATE = new System.DateTime(2022, 1, 1);
                    RECORD.AUD_ADD_DATE = new System.DateTime(2022, 1, 1);

                    // The integer this call returns is the only success signal used. There is no
                    // exception handling here, so an exception inside the call ends SetDefaultData
                    // partway, after the delete-all above has already been called.
                    var RS_Result = AppGlobals.GL_STATE_SAVE(RECORD);
                    // Only an exact 0 counts as failure. Any other value, including a negative
                    // one, is treated as success.
                    if (RS_Result == 0)
                    {
                        // Nothing sets Save back to true after this. A single failure here skips
                        // the whole district block and leads to the URL settings delete at the
                        // end.
                        Save = false;
                        // Logs by STATE_ID, not by name. Example: a failed save of the Johor
                        // record appends a line reading GL STATE - 2.
                        Result += Environment.NewLine + "GL STATE - " + RECORD.STATE_ID.ToString();
                    }
                }
            }

            // Entered only when all 15 state saves returned non-zero. If any of them failed, the
            // district set is left as it was, neither deleted nor rewritten.
            if (Save)
            {
                // Holds 164 district records. In every entry, DISTRICT_CODE is the decimal string
                // of DISTRICT_ID, so "57" goes with ID 57. STATE_ID links each district to a state
                // record and uses only IDs 2 to 15.
                List<GlobalDatabase.GL_STATE_DISTRICT> L_GLObalStateDistrict = new List<GlobalDatabase.GL_STATE_DISTRICT>();
                // Entries 1 to 160 are grouped by ascending STATE_ID and sorted by name within
                // each state. This first group, STATE_ID 2, has 15 districts in total: IDs 1 to 13
                // here, plus 164 and 165 appended at the end.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 1, STATE_ID = 2, DISTRICT_CODE = "1", DISTRICT_NAME = "Batu Pahat" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 2, STATE_ID = 2, DISTRICT_CODE = "2", DISTRICT_NAME = "Johor Bahru (Selatan)" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 3, STATE_ID = 2, DISTRICT_CODE = "3", DISTRICT_NAME = "Johor Bahru (Utara)" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 4, STATE_ID = 2, DISTRICT_CODE = "4", DISTRICT_NAME = "Kluang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 5, STATE_ID = 2, DISTRICT_CODE = "5", DISTRICT_NAME = "Kota Tinggi" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 6, STATE_ID = 2, DISTRICT_CODE = "6", DISTRICT_NAME = "Kulai Jaya" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 7, STATE_ID = 2, DISTRICT_CODE = "7", DISTRICT_NAME = "Ledang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 8, STATE_ID = 2, DISTRICT_CODE = "8", DISTRICT_NAME = "Mersing" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 9, STATE_ID = 2, DISTRICT_CODE = "9", DISTRICT_NAME = "Muar" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 10, STATE_ID = 2, DISTRICT_CODE = "10", DISTRICT_NAME = "Nusajaya" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 11, STATE_ID = 2, DISTRICT_CODE = "11", DISTRICT_NAME = "Pontian" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 12, STATE_ID = 2, DISTRICT_CODE = "12", DISTRICT_NAME = "Segamat" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 13, STATE_ID = 2, DISTRICT_CODE = "13", DISTRICT_NAME = "Seri Alam" });
                // Start of STATE_ID 3: 11 entries, IDs 14 to 24. District IDs keep counting across
                // states rather than restarting, so this group starts at 14, not 1.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 14, STATE_ID = 3, DISTRICT_CODE = "14", DISTRICT_NAME = "Baling" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 15, STATE_ID = 3, DISTRICT_CODE = "15", DISTRICT_NAME = "Bandar Baru" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 16, STATE_ID = 3, DISTRICT_CODE = "16", DISTRICT_NAME = "Kota Setar" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 17, STATE_ID = 3, DISTRICT_CODE = "17", DISTRICT_NAME = "Kuala Muda" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 18, STATE_ID = 3, DISTRICT_CODE = "18", DISTRICT_NAME = "Kubang Pasu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 19, STATE_ID = 3, DISTRICT_CODE = "19", DISTRICT_NAME = "Kulim" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 20, STATE_ID = 3, DISTRICT_CODE = "20", DISTRICT_NAME = "Langkawi" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 21, STATE_ID = 3, DISTRICT_CODE = "21", DISTRICT_NAME = "Padang Terap" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 22, STATE_ID = 3, DISTRICT_CODE = "22", DISTRICT_NAME = "Pendang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 23, STATE_ID = 3, DISTRICT_CODE = "23", DISTRICT_NAME = "Sik" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 24, STATE_ID = 3, DISTRICT_CODE = "24", DISTRICT_NAME = "Yan" });
                // STATE_ID 4: 10 entries, IDs 25 to 34.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 25, STATE_ID = 4, DISTRICT_CODE = "25", DISTRICT_NAME = "Bachok" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 26, STATE_ID = 4, DISTRICT_CODE = "26", DISTRICT_NAME = "Gua Musang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 27, STATE_ID = 4, DISTRICT_CODE = "27", DISTRICT_NAME = "Jeli" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 28, STATE_ID = 4, DISTRICT_CODE = "28", DISTRICT_NAME = "Kota Bahru" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 29, STATE_ID = 4, DISTRICT_CODE = "29", DISTRICT_NAME = "Kuala Krai" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 30, STATE_ID = 4, DISTRICT_CODE = "30", DISTRICT_NAME = "Machang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 31, STATE_ID = 4, DISTRICT_CODE = "31", DISTRICT_NAME = "Pasir Mas" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 32, STATE_ID = 4, DISTRICT_CODE = "32", DISTRICT_NAME = "Pasir Puteh" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 33, STATE_ID = 4, DISTRICT_CODE = "33", DISTRICT_NAME = "Tanah Merah" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 34, STATE_ID = 4, DISTRICT_CODE = "34", DISTRICT_NAME = "Tumpat" });
                // STATE_ID 5: 6 entries, IDs 35 to 40.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 35, STATE_ID = 5, DISTRICT_CODE = "35", DISTRICT_NAME = "Brickfields" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 36, STATE_ID = 5, DISTRICT_CODE = "36", DISTRICT_NAME = "Cheras" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 37, STATE_ID = 5, DISTRICT_CODE = "37", DISTRICT_NAME = "Dang Wangi" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 38, STATE_ID = 5, DISTRICT_CODE = "38", DISTRICT_NAME = "Putrajaya" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 39, STATE_ID = 5, DISTRICT_CODE = "39", DISTRICT_NAME = "Sentul" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 40, STATE_ID = 5, DISTRICT_CODE = "40", DISTRICT_NAME = "Wangsa Maju" });
                // STATE_ID 6: 3 entries, IDs 41 to 43. This ties with STATE_ID 10 for the fewest
                // districts.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 41, STATE_ID = 6, DISTRICT_CODE = "41", DISTRICT_NAME = "Alor Gajah" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 42, STATE_ID = 6, DISTRICT_CODE = "42", DISTRICT_NAME = "Jasin" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 43, STATE_ID = 6, DISTRICT_CODE = "43", DISTRICT_NAME = "Melaka Tengah" });
                // STATE_ID 7: IDs 44 to 51 here, plus ID 161 appended later, 9 in all. Sorting by
                // DISTRICT_ID puts 161 well away from the others.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 44, STATE_ID = 7, DISTRICT_CODE = "44", DISTRICT_NAME = "Jelebu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 45, STATE_ID = 7, DISTRICT_CODE = "45", DISTRICT_NAME = "Jempol" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 46, STATE_ID = 7, DISTRICT_CODE = "46", DISTRICT_NAME = "Kuala Pilah" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 47, STATE_ID = 7, DISTRICT_CODE = "47", DISTRICT_NAME = "Nilai" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 48, STATE_ID = 7, DISTRICT_CODE = "48", DISTRICT_NAME = "Port Dickson" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 49, STATE_ID = 7, DISTRICT_CODE = "49", DISTRICT_NAME = "Rembau" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 50, STATE_ID = 7, DISTRICT_CODE = "50", DISTRICT_NAME = "Seremban II" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 51, STATE_ID = 7, DISTRICT_CODE = "51", DISTRICT_NAME = "Tampin" });
                // STATE_ID 8: 11 entries, IDs 52 to 62.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 52, STATE_ID = 8, DISTRICT_CODE = "52", DISTRICT_NAME = "Bentong" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 53, STATE_ID = 8, DISTRICT_CODE = "53", DISTRICT_NAME = "Bera" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 54, STATE_ID = 8, DISTRICT_CODE = "54", DISTRICT_NAME = "Cameron Highlands" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 55, STATE_ID = 8, DISTRICT_CODE = "55", DISTRICT_NAME = "Jerantut" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 56, STATE_ID = 8, DISTRICT_CODE = "56", DISTRICT_NAME = "Kuala Lipis" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 57, STATE_ID = 8, DISTRICT_CODE = "57", DISTRICT_NAME = "Kuantan" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 58, STATE_ID = 8, DISTRICT_CODE = "58", DISTRICT_NAME = "Maran" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 59, STATE_ID = 8, DISTRICT_CODE = "59", DISTRICT_NAME = "Pekan" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 60, STATE_ID = 8, DISTRICT_CODE = "60", DISTRICT_NAME = "Raub" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 61, STATE_ID = 8, DISTRICT_CODE = "61", DISTRICT_NAME = "Rompin" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 62, STATE_ID = 8, DISTRICT_CODE = "62", DISTRICT_NAME = "Temerloh" });
                // STATE_ID 9: 17 entries, IDs 63 to 79, tied with STATE_ID 14.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 63, STATE_ID = 9, DISTRICT_CODE = "63", DISTRICT_NAME = "Batu Gajah" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 64, STATE_ID = 9, DISTRICT_CODE = "64", DISTRICT_NAME = "Gerik" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 65, STATE_ID = 9, DISTRICT_CODE = "65", DISTRICT_NAME = "Hilir Perak" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 66, STATE_ID = 9, DISTRICT_CODE = "66", DISTRICT_NAME = "Ipoh" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 67, STATE_ID = 9, DISTRICT_CODE = "67", DISTRICT_NAME = "Kampar" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 68, STATE_ID = 9, DISTRICT_CODE = "68", DISTRICT_NAME = "Kerian" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 69, STATE_ID = 9, DISTRICT_CODE = "69", DISTRICT_NAME = "Kuala Kangsar" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 70, STATE_ID = 9, DISTRICT_CODE = "70", DISTRICT_NAME = "Manjung" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 71, STATE_ID = 9, DISTRICT_CODE = "71", DISTRICT_NAME = "Marin Kg Acheh" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 72, STATE_ID = 9, DISTRICT_CODE = "72", DISTRICT_NAME = "Pengkalan Hulu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 73, STATE_ID = 9, DISTRICT_CODE = "73", DISTRICT_NAME = "Perak Tengah " });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 74, STATE_ID = 9, DISTRICT_CODE = "74", DISTRICT_NAME = "PSP Unit 5. Ipoh" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 75, STATE_ID = 9, DISTRICT_CODE = "75", DISTRICT_NAME = "Selama" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 76, STATE_ID = 9, DISTRICT_CODE = "76", DISTRICT_NAME = "Sungai Siput" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 77, STATE_ID = 9, DISTRICT_CODE = "77", DISTRICT_NAME = "Taiping" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 78, STATE_ID = 9, DISTRICT_CODE = "78", DISTRICT_NAME = "Tanjung Malim" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 79, STATE_ID = 9, DISTRICT_CODE = "79", DISTRICT_NAME = "Tapah" });
                // STATE_ID 10: 3 entries, IDs 80 to 82.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 80, STATE_ID = 10, DISTRICT_CODE = "80", DISTRICT_NAME = "Arau" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 81, STATE_ID = 10, DISTRICT_CODE = "81", DISTRICT_NAME = "Kangar" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 82, STATE_ID = 10, DISTRICT_CODE = "82", DISTRICT_NAME = "Padang Besar" });
                // STATE_ID 11: 5 entries, IDs 83 to 87.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 83, STATE_ID = 11, DISTRICT_CODE = "83", DISTRICT_NAME = "Barat Daya" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 84, STATE_ID = 11, DISTRICT_CODE = "84", DISTRICT_NAME = "Seberang Prai (Selatan)" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 85, STATE_ID = 11, DISTRICT_CODE = "85", DISTRICT_NAME = "Seberang Prai (Tengah)" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 86, STATE_ID = 11, DISTRICT_CODE = "86", DISTRICT_NAME = "Seberang Prai (Utara)" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 87, STATE_ID = 11, DISTRICT_CODE = "87", DISTRICT_NAME = "Timur Laut" });
                // STATE_ID 12: 21 entries, IDs 88 to 108.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 88, STATE_ID = 12, DISTRICT_CODE = "88", DISTRICT_NAME = "Beaufort" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 89, STATE_ID = 12, DISTRICT_CODE = "89", DISTRICT_NAME = "Beluran" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 90, STATE_ID = 12, DISTRICT_CODE = "90", DISTRICT_NAME = "Keningau" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 91, STATE_ID = 12, DISTRICT_CODE = "91", DISTRICT_NAME = "Kinabatangan" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 92, STATE_ID = 12, DISTRICT_CODE = "92", DISTRICT_NAME = "Kota Belut" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 93, STATE_ID = 12, DISTRICT_CODE = "93", DISTRICT_NAME = "Kota Kinabalu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 94, STATE_ID = 12, DISTRICT_CODE = "94", DISTRICT_NAME = "Kota Marudu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 95, STATE_ID = 12, DISTRICT_CODE = "95", DISTRICT_NAME = "Kudat" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 96, STATE_ID = 12, DISTRICT_CODE = "96", DISTRICT_NAME = "Kunak" });
                // This entry (ID 97) and ID 108 below are separate records under STATE_ID 12, and
                // both names contain Labuan, so a match on that name finds two records.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 97, STATE_ID = 12, DISTRICT_CODE = "97", DISTRICT_NAME = "Labuan" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 98, STATE_ID = 12, DISTRICT_CODE = "98", DISTRICT_NAME = "Lahad Datu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 99, STATE_ID = 12, DISTRICT_CODE = "99", DISTRICT_NAME = "Papar" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 100, STATE_ID = 12, DISTRICT_CODE = "100", DISTRICT_NAME = "Penampang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 101, STATE_ID = 12, DISTRICT_CODE = "101", DISTRICT_NAME = "Ranau" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 102, STATE_ID = 12, DISTRICT_CODE = "102", DISTRICT_NAME = "Sandakan" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 103, STATE_ID = 12, DISTRICT_CODE = "103", DISTRICT_NAME = "Semporna" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 104, STATE_ID = 12, DISTRICT_CODE = "104", DISTRICT_NAME = "Sipitang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 105, STATE_ID = 12, DISTRICT_CODE = "105", DISTRICT_NAME = "Tawau" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 106, STATE_ID = 12, DISTRICT_CODE = "106", DISTRICT_NAME = "Tenom" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 107, STATE_ID = 12, DISTRICT_CODE = "107", DISTRICT_NAME = "Tuaran" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 108, STATE_ID = 12, DISTRICT_CODE = "108", DISTRICT_NAME = "Wilayah Persekutuan Labuan" });
                // STATE_ID 13: IDs 109 to 136, 28 entries, plus ID 162 appended later for 29 in
                // all, the largest group.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 109, STATE_ID = 13, DISTRICT_CODE = "109", DISTRICT_NAME = "Baram (Maridu)" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 110, STATE_ID = 13, DISTRICT_CODE = "110", DISTRICT_NAME = "Bau" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 111, STATE_ID = 13, DISTRICT_CODE = "111", DISTRICT_NAME = "Belaga" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 112, STATE_ID = 13, DISTRICT_CODE = "112", DISTRICT_NAME = "Betong" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 113, STATE_ID = 13, DISTRICT_CODE = "113", DISTRICT_NAME = "Bintulu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 114, STATE_ID = 13, DISTRICT_CODE = "114", DISTRICT_NAME = "Dalat" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 115, STATE_ID = 13, DISTRICT_CODE = "115", DISTRICT_NAME = "Daro" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 116, STATE_ID = 13, DISTRICT_CODE = "116", DISTRICT_NAME = "Julau" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 117, STATE_ID = 13, DISTRICT_CODE = "117", DISTRICT_NAME = "Kanowit" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 118, STATE_ID = 13, DISTRICT_CODE = "118", DISTRICT_NAME = "Kapit" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 119, STATE_ID = 13, DISTRICT_CODE = "119", DISTRICT_NAME = "Kota Samarahan" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 120, STATE_ID = 13, DISTRICT_CODE = "120", DISTRICT_NAME = "Kuching" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 121, STATE_ID = 13, DISTRICT_CODE = "121", DISTRICT_NAME = "Lawas" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 122, STATE_ID = 13, DISTRICT_CODE = "122", DISTRICT_NAME = "Limbang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 123, STATE_ID = 13, DISTRICT_CODE = "123", DISTRICT_NAME = "Lubok Antu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 124, STATE_ID = 13, DISTRICT_CODE = "124", DISTRICT_NAME = "Lundu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 125, STATE_ID = 13, DISTRICT_CODE = "125", DISTRICT_NAME = "Meradong" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 126, STATE_ID = 13, DISTRICT_CODE = "126", DISTRICT_NAME = "Miri" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 127, STATE_ID = 13, DISTRICT_CODE = "127", DISTRICT_NAME = "Mukah" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 128, STATE_ID = 13, DISTRICT_CODE = "128", DISTRICT_NAME = "Padawan" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 129, STATE_ID = 13, DISTRICT_CODE = "129", DISTRICT_NAME = "Saratok" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 130, STATE_ID = 13, DISTRICT_CODE = "130", DISTRICT_NAME = "Sarikei" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 131, STATE_ID = 13, DISTRICT_CODE = "131", DISTRICT_NAME = "Serian" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 132, STATE_ID = 13, DISTRICT_CODE = "132", DISTRICT_NAME = "Sibu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 133, STATE_ID = 13, DISTRICT_CODE = "133", DISTRICT_NAME = "Simunjan" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 134, STATE_ID = 13, DISTRICT_CODE = "134", DISTRICT_NAME = "Song" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 135, STATE_ID = 13, DISTRICT_CODE = "135", DISTRICT_NAME = "Sri Aman" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 136, STATE_ID = 13, DISTRICT_CODE = "136", DISTRICT_NAME = "Tatau" });
                // STATE_ID 14: 17 entries, IDs 137 to 153.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 137, STATE_ID = 14, DISTRICT_CODE = "137", DISTRICT_NAME = "Ampang Jaya" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 138, STATE_ID = 14, DISTRICT_CODE = "138", DISTRICT_NAME = "Gombak" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 139, STATE_ID = 14, DISTRICT_CODE = "139", DISTRICT_NAME = "Hulu Langat" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 140, STATE_ID = 14, DISTRICT_CODE = "140", DISTRICT_NAME = "Hulu Selangor" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 141, STATE_ID = 14, DISTRICT_CODE = "141", DISTRICT_NAME = "Kajang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 142, STATE_ID = 14, DISTRICT_CODE = "142", DISTRICT_NAME = "Klang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 143, STATE_ID = 14, DISTRICT_CODE = "143", DISTRICT_NAME = "Klang Selatan" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 144, STATE_ID = 14, DISTRICT_CODE = "144", DISTRICT_NAME = "Klang Utara" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 145, STATE_ID = 14, DISTRICT_CODE = "145", DISTRICT_NAME = "Kuala Langat" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 146, STATE_ID = 14, DISTRICT_CODE = "146", DISTRICT_NAME = "Kuala Selangor" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 147, STATE_ID = 14, DISTRICT_CODE = "147", DISTRICT_NAME = "Petaling Jaya" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 148, STATE_ID = 14, DISTRICT_CODE = "148", DISTRICT_NAME = "Sabak Bernam" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 149, STATE_ID = 14, DISTRICT_CODE = "149", DISTRICT_NAME = "Sepang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 150, STATE_ID = 14, DISTRICT_CODE = "150", DISTRICT_NAME = "Serdang " });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 151, STATE_ID = 14, DISTRICT_CODE = "151", DISTRICT_NAME = "Shah Alam" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 152, STATE_ID = 14, DISTRICT_CODE = "152", DISTRICT_NAME = "Subang Jaya" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 153, STATE_ID = 14, DISTRICT_CODE = "153", DISTRICT_NAME = "Sungai Buloh" });
                // STATE_ID 15: 7 entries, IDs 154 to 160. This ends the grouped run.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 154, STATE_ID = 15, DISTRICT_CODE = "154", DISTRICT_NAME = "Besut" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 155, STATE_ID = 15, DISTRICT_CODE = "155", DISTRICT_NAME = "Dungun" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 156, STATE_ID = 15, DISTRICT_CODE = "156", DISTRICT_NAME = "Hulu Terengganu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 157, STATE_ID = 15, DISTRICT_CODE = "157", DISTRICT_NAME = "Kemaman" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 158, STATE_ID = 15, DISTRICT_CODE = "158", DISTRICT_NAME = "Kuala Terengganu" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 159, STATE_ID = 15, DISTRICT_CODE = "159", DISTRICT_NAME = "Marang" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 160, STATE_ID = 15, DISTRICT_CODE = "160", DISTRICT_NAME = "Setiu" });
                // From here on, entries break the grouping. This one belongs to STATE_ID 7 even
                // though it follows STATE_ID 15, so list order is not state order.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 161, STATE_ID = 7, DISTRICT_CODE = "161", DISTRICT_NAME = "Seremban" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 162, STATE_ID = 13, DISTRICT_CODE = "162", DISTRICT_NAME = "Marudi" });
                // DISTRICT_ID jumps from 162 to 164, and no record uses 163, so IDs are not
                // contiguous. With 164 records, the highest ID is 165.
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 164, STATE_ID = 2, DISTRICT_CODE = "164", DISTRICT_NAME = "Iskandar Puteri" });
                L_GLObalStateDistrict.Add(new GlobalDatabase.GL_STATE_DISTRICT { DISTRICT_ID = 165, STATE_ID = 2, DISTRICT_CODE = "165", DISTRICT_NAME = "Tangkak" });

                // Sits inside the Save check, so the district set is cleared only after every
                // state save succeeded. Its return value is ignored, as with the state delete.
                AppGlobals.GL_STATE_DISTRICT_DELETE_ALL();
                // Same per-record pattern as the state loop: keep going after a failure and log
                // each failed DISTRICT_ID.
                foreach (var RECORD in L_GLObalStateDistrict)
                {
                    // Same fixed audit constant as the state records, so both sets carry matching
                    // audit dates.
                    RECORD.AUD_ACTION_DATE = new System.DateTime(2022, 1, 1);
                    RECORD.AUD_ADD_DATE = new System.DateTime(2022, 1, 1);

                    // Because of the gate above, every STATE_ID passed here belongs to a state
                    // record whose save returned non-zero in this same call.
                    var RS_Result = AppGlobals.GL_STATE_DISTRICT_SAVE(RECORD);
                    // As with the states, only an exact 0 marks failure. Any other value moves on
                    // silently.
                    if (RS_Result == 0)
                    {
                        // A district failure also leads to the URL settings delete below. Nothing
                        // here undoes the district saves that already succeeded, and the loop
                        // continues with the next record.
                        Save = false;
                        // The GL STATE DISTRICT label keeps district failures apart from state
                        // failures in the same Result text. Example: a failed Kuching save appends
                        // GL STATE DISTRICT - 120.
                        Result += Environment.NewLine + "GL STATE DISTRICT - " + RECORD.DISTRICT_ID.ToString();
                    }
                }
            }

            // Reached on every call. Save is false here if any state save or any district save
            // returned 0. In the state case, the district block was skipped entirely.
            if (!Save)
            {
                // The only step tied to failure; on full success the URL settings are left alone.
                // Its return value is not checked, and nothing runs after it, so the method ends
                // without returning or raising anything about what failed.
                AppGlobals.GL_URL_SETTINGS_DELETE_ALL();
            }
        }
    }
}
