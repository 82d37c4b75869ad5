/*
 * Builds, for display, a list of fourteen states, each holding location records drawn from one of
 * three sources chosen by the option string passed to the constructor. The constructor sets Title
 * and calls at most one of the three generators. Each generator queries AppGlobals with the same
 * fourteen codes, passes every returned record together with a new LOCATION to
 * PropertyMatcher.GenerateMatchedObject, and groups the results under STATE entries whose title
 * and image name are literals. The sources are one contingent record per state, every district
 * under a state's code, or every station under it. The finished list replaces States in a single
 * assignment at the end of the generator.
 */
using static MivaRio.GlobalDatabase;
using Plugin.DeviceInfo;
using System.Collections.Generic;
using MivaRio.Models;

namespace MivaRio.ViewModels
{
	/// <summary>
	/// Holds no data beyond Title and States; because the three generators are public, a caller can
	/// rebuild States from a different source after construction, and the last generator called
	/// wins.
	/// </summary>
	public class vmState : BaseViewModel
	{
		/// <summary>
		/// Null until a generator runs, and stays null when the constructor's option matches none
		/// of the three cases. Each generator assigns a fresh fourteen-entry list instead of
		/// editing the old one, and as a plain auto-property it raises no change notification of
		/// its own when replaced.
		/// </summary>
		public List<MivaRio.Models.STATE> States { get; private set; }

		/// <summary>
		/// Opt is matched by exact, case-sensitive string equality, so "ipk" or "IPK " selects
		/// nothing; a null Opt also matches no case and throws nothing, leaving both States and the
		/// Title set here untouched.
		/// </summary>
		public vmState(string Opt)
		{
			switch (Opt)
			{
				// Each case pairs a title with its generator. There is no default branch, so
				// adding a fourth source means adding both a case here and a matching Generate
				// method.
				case "IPK":
					Title = "Ibu Pejabat Kontinjen";
					GenerateMenuListIPK();
					break;
				case "IPD":
					Title = "Ibu Pejabat Daerah";
					GenerateMenuListIPD();
					break;
				case "BALAI":
					Title = "Balai Polis";
					GenerateMenuListBALAI();
					break;
			}
		}

		/// <summary>
		/// Gives every state exactly one LOCATION: for each code it fetches a single contingent
		/// record, fills a new LOCATION from it and wraps that in a one-element list. The district
		/// and station generators instead give lists of any length, including zero.
		/// </summary>
		public void GenerateMenuListIPK()
		{
            // Each line follows the same four steps: look up by code, create an empty LOCATION,
            // pass the record and the LOCATION to GenerateMatchedObject, then wrap the LOCATION in
            // a list. For example "02" yields j, whose LOCATION becomes the only item of
            // LOCATIONS_JOHOR.
            var j = AppGlobals.GL_CONTINGENT_GET("02"); var LOCATION_JOHOR = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(j, LOCATION_JOHOR); var LOCATIONS_JOHOR = new List<MivaRio.Models.LOCATION>() { LOCATION_JOHOR };

            var k = AppGlobals.GL_CONTINGENT_GET("04"); var LOCATION_KEDAH = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(k, LOCATION_KEDAH); var LOCATIONS_KEDAH = new List<MivaRio.Models.LOCATION>() { LOCATION_KEDAH };

            var l = AppGlobals.GL_CONTINGENT_GET("06"); var LOCATION_KELANTAN = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(l, LOCATION_KELANTAN); var LOCATIONS_KELANTAN = new List<MivaRio.Models.LOCATION>() { LOCATION_KELANTAN };

            var m = AppGlobals.GL_CONTINGENT_GET("08"); var LOCATION_MELAKA = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(m, LOCATION_MELAKA); var LOCATIONS_MELAKA = new List<MivaRio.Models.LOCATION>() { LOCATION_MELAKA };

            var n = AppGlobals.GL_CONTINGENT_GET("10"); var LOCATION_NS = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(n, LOCATION_NS); var LOCATIONS_NS = new List<MivaRio.Models.LOCATION>() { LOCATION_NS };

            var o = AppGlobals.GL_CONTINGENT_GET("12"); var LOCATION_PAHANG = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(o, LOCATION_PAHANG); var LOCATIONS_PAHANG = new List<MivaRio.Models.LOCATION>() { LOCATION_PAHANG };

            // The single-letter locals only hold the lookup result for the next call; the
            // code-to-state pairing is carried by the LOCATIONS_ variable names, which the STATE
            // list below refers to.
            var p = AppGlobals.GL_CONTINGENT_GET("14"); var LOCATION_PP = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(p, LOCATION_PP);var LOCATIONS_PP = new List<MivaRio.Models.LOCATION>() { LOCATION_PP };

            var q = AppGlobals.GL_CONTINGENT_GET("16"); var LOCATION_PERAK = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(q, LOCATION_PERAK); var LOCATIONS_PERAK = new List<MivaRio.Models.LOCATION>() { LOCATION_PERAK };

            var r = AppGlobals.GL_CONTINGENT_GET("18"); var LOCATION_SELANGOR = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(r, LOCATION_SELANGOR); var LOCATIONS_SELANGOR = new List<MivaRio.Models.LOCATION>() { LOCATION_SELANGOR };

            var s = AppGlobals.GL_CONTINGENT_GET("20"); var LOCATION_TERENGGANU = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(s, LOCATION_TERENGGANU); var LOCATIONS_TERENGGANU = new List<MivaRio.Models.LOCATION>() { LOCATION_TERENGGANU };

            var t = AppGlobals.GL_CONTINGENT_GET("22"); var LOCATION_KL = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(t, LOCATION_KL); var LOCATIONS_KL = new List<MivaRio.Models.LOCATION>() { LOCATION_KL };

            var u = AppGlobals.GL_CONTINGENT_GET("24"); var LOCATION_SABAH = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(u, LOCATION_SABAH); var LOCATIONS_SABAH = new List<MivaRio.Models.LOCATION>() { LOCATION_SABAH };

            var v = AppGlobals.GL_CONTINGENT_GET("26"); var LOCATION_SARAWAK = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(v, LOCATION_SARAWAK); var LOCATIONS_SARAWAK = new List<MivaRio.Models.LOCATION>() { LOCATION_SARAWAK };

            // Perlis is fetched with "54", outside the even run "02" to "26" used above. The STATE
            // list below must keep pointing at LOCATIONS_PERLIS for this code to reach the Perlis
            // entry.
            var w = AppGlobals.GL_CONTINGENT_GET("54"); var LOCATION_PERLIS = new MivaRio.Models.LOCATION(); AppGlobals.PropertyMatcher<GL_CONTINGENT, MivaRio.Models.LOCATION>.GenerateMatchedObject(w, LOCATION_PERLIS); var LOCATIONS_PERLIS = new List<MivaRio.Models.LOCATION>() { LOCATION_PERLIS };

            // The order of this initializer, not the fetch order, is the order callers see: Kuala
            // Lumpur, fetched with "22", comes fourth, and Perlis, fetched last with "54", comes
            // tenth. TITLE and IMAGE are literals and are not read from the fetched records.
            States = new List<MivaRio.Models.STATE>
            {
                new MivaRio.Models.STATE { TITLE = "Johor", IMAGE = "negeri_johor", LOCATION = LOCATIONS_JOHOR },
                new MivaRio.Models.STATE { TITLE = "Kedah", IMAGE = "negeri_kedah", LOCATION = LOCATIONS_KEDAH },
                new MivaRio.Models.STATE { TITLE = "Kelantan", IMAGE = "negeri_kelantan", LOCATION = LOCATIONS_KELANTAN },
                new MivaRio.Models.STATE { TITLE = "Kuala Lumpur", IMAGE = "negeri_kuala_lumpur", LOCATION = LOCATIONS_KL },
                new MivaRio.Models.STATE { TITLE = "Melaka", IMAGE = "negeri_melaka", LOCATION = LOCATIONS_MELAKA },
                new MivaRio.Models.STATE { TITLE = "Negeri Sembilan", IMAGE = "negeri_sembilan", LOCATION = LOCATIONS_NS },
                new MivaRio.Models.STATE { TITLE = "Pahang", IMAGE = "negeri_pahang", LOCATION = LOCATIONS_PAHANG },
                new MivaRio.Models.STATE { TITLE = "Pulau Pinang", IMAGE = "negeri_penang", LOCATION = LOCATIONS_PP },
                new MivaRio.Models.STATE { TITLE = "Perak", IMAGE = "negeri_perak", LOCATION = LOCATIONS_PERAK },
                new MivaRio.Models.STATE { TITLE = "Perlis", IMAGE = "negeri_perlis", LOCATION = LOCATIONS_PERLIS },
                new MivaRio.Models.STATE { TITLE = "Sabah", IMAGE = "negeri_sabah", LOCATION = LOCATIONS_SABAH },
                new MivaRio.Models.STATE { TITLE = "Sarawak", IMAGE = "negeri_sarawak", LOCATION = LOCATIONS_SARAWAK },
                new MivaRio.Models.STATE { TITLE = "Selangor", IMAGE = "negeri_selangor", LOCATION = LOCATIONS_SELANGOR },
                new MivaRio.Models.STATE { TITLE = "Terengganu", IMAGE = "negeri_terengganu", LOCATION = LOCATIONS_TERENGGANU },
            };
        }

		/// <summary>
		/// Groups districts by state: for each code it asks for every district record under that
		/// contingent code and turns each into a LOCATION, keeping the order the lookup returns. A
		/// code with no districts still produces its STATE, just with an empty LOCATION list.
		/// </summary>
		public void GenerateMenuListIPD()
		{
            // Each block creates its own list, and no list is shared between states, so a district
            // lands only under the state whose code found it.
            List<LOCATION> Johor = new List<LOCATION>();
            // The codes match the contingent generator, "02" to "26" plus "54", so each state name
            // stays tied to the same code across all three sources.
            var JohorDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("02");
            foreach (GL_DISTRICT IT in JohorDistrict)
            {
                LOCATION LT = new LOCATION();
                // The generic arguments name the source type GL_DISTRICT and the target LOCATION;
                // the source type must match the loop variable's type, which is why a district
                // block differs from a station block only here, in the loop type and in the lookup
                // call.
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Johor.Add(LT);
            }

            List<LOCATION> Kedah = new List<LOCATION>();
            var KedahDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("04");
            foreach (GL_DISTRICT IT in KedahDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Kedah.Add(LT);
            }

            List<LOCATION> Kelantan = new List<LOCATION>();
            var KelantanDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("06");
            foreach (GL_DISTRICT IT in KelantanDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Kelantan.Add(LT);
            }

            List<LOCATION> Melaka = new List<LOCATION>();
            var MelakaDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("08");
            foreach (GL_DISTRICT IT in MelakaDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Melaka.Add(LT);
            }

            // The local is called NegeriSembilan but the STATE below is titled "Negeri Sembilan"
            // with image "negeri_sembilan"; only the list reference links them.
            List<LOCATION> NegeriSembilan = new List<LOCATION>();
            var NegeriSembilanDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("10");
            foreach (GL_DISTRICT IT in NegeriSembilanDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                NegeriSembilan.Add(LT);
            }

            List<LOCATION> Pahang = new List<LOCATION>();
            var PahangDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("12");
            foreach (GL_DISTRICT IT in PahangDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Pahang.Add(LT);
            }

            List<LOCATION> PP = new List<LOCATION>();
            var PPDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("14");
            foreach (GL_DISTRICT IT in PPDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                PP.Add(LT);
            }

            List<LOCATION> Perak = new List<LOCATION>();
            var PerakDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("16");
            foreach (GL_DISTRICT IT in PerakDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Perak.Add(LT);
            }

            List<LOCATION> Selangor = new List<LOCATION>();
            var SelangorDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("18");
            foreach (GL_DISTRICT IT in SelangorDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Selangor.Add(LT);
            }

            List<LOCATION> Terengganu = new List<LOCATION>();
            var TerengganuDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("20");
            foreach (GL_DISTRICT IT in TerengganuDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Terengganu.Add(LT);
            }

            // Fetched tenth with "22", yet placed fourth in the STATE list below, between Kelantan
            // and Melaka.
            List<LOCATION> KL = new List<LOCATION>();
            var KLDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("22");
            foreach (GL_DISTRICT IT in KLDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                KL.Add(LT);
            }

            List<LOCATION> Sabah = new List<LOCATION>();
            var SabahDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("24");
            foreach (GL_DISTRICT IT in SabahDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Sabah.Add(LT);
            }

            List<LOCATION> Sarawak = new List<LOCATION>();
            var SarawakDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("26");
            foreach (GL_DISTRICT IT in SarawakDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Sarawak.Add(LT);
            }

            List<LOCATION> Perlis = new List<LOCATION>();
            // Perlis again uses "54"; its list is placed tenth in the STATE list even though it is
            // built last.
            var PerlisDistrict = AppGlobals.GL_DISTRICT_GET_BY_CONTINGENT_CODE("54");
            foreach (GL_DISTRICT IT in PerlisDistrict)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_DISTRICT, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Perlis.Add(LT);
            }

            // Assigned only after all fourteen lookups finish, so States is never left holding a
            // partly built list. Titles, image names and order are the same as in the contingent
            // generator; only the LOCATION lists differ.
            States = new List<MivaRio.Models.STATE>
            {
                new MivaRio.Models.STATE { TITLE = "Johor", IMAGE = "negeri_johor", LOCATION = Johor },
                new MivaRio.Models.STATE { TITLE = "Kedah", IMAGE = "negeri_kedah", LOCATION = Kedah },
                new MivaRio.Models.STATE { TITLE = "Kelantan", IMAGE = "negeri_kelantan", LOCATION = Kelantan },
                new MivaRio.Models.STATE { TITLE = "Kuala Lumpur", IMAGE = "negeri_kuala_lumpur", LOCATION = KL },
                new MivaRio.Models.STATE { TITLE = "Melaka", IMAGE = "negeri_melaka", LOCATION = Melaka },
                new MivaRio.Models.STATE { TITLE = "Negeri Sembilan", IMAGE = "negeri_sembilan", LOCATION = NegeriSembilan },
                new MivaRio.Models.STATE { TITLE = "Pahang", IMAGE = "negeri_pahang", LOCATION = Pahang },
                new MivaRio.Models.STATE { TITLE = "Pulau Pinang", IMAGE = "negeri_penang", LOCATION = PP },
                new MivaRio.Models.STATE { TITLE = "Perak", IMAGE = "negeri_perak", LOCATION = Perak },
                new MivaRio.Models.STATE { TITLE = "Perlis", IMAGE = "negeri_perlis", LOCATION = Perlis },
                new MivaRio.Models.STATE { TITLE = "Sabah", IMAGE = "negeri_sabah", LOCATION = Sabah },
                new MivaRio.Models.STATE { TITLE = "Sarawak", IMAGE = "negeri_sarawak", LOCATION = Sarawak },
                new MivaRio.Models.STATE { TITLE = "Selangor", IMAGE = "negeri_selangor", LOCATION = Selangor },
                new MivaRio.Models.STATE { TITLE = "Terengganu", IMAGE = "negeri_terengganu", LOCATION = Terengganu },
            };
        }

		/// <summary>
		/// Same grouping as the district generator, but over station records fetched by contingent
		/// code, so a state's list holds every station under that code directly rather than via its
		/// districts. An empty result still gives a STATE with no locations.
		/// </summary>
		public void GenerateMenuListBALAI()
		{
            List<LOCATION> Johor = new List<LOCATION>();
            // The same fourteen codes as the other generators; changing one here without changing
            // it in the other two would make the same state title show locations from different
            // codes depending on the source.
            var JohorStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("02");
            foreach (GL_STATION IT in JohorStation)
            {
                LOCATION LT = new LOCATION();
                // GL_STATION here must agree with the loop variable and the element type returned
                // by GL_STATION_GET_BY_CONTINGENT_CODE.
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Johor.Add(LT);
            }

            List<LOCATION> Kedah = new List<LOCATION>();
            var KedahStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("04");
            foreach (GL_STATION IT in KedahStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Kedah.Add(LT);
            }

            List<LOCATION> Kelantan = new List<LOCATION>();
            var KelantanStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("06");
            foreach (GL_STATION IT in KelantanStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Kelantan.Add(LT);
            }

            List<LOCATION> Melaka = new List<LOCATION>();
            var MelakaStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("08");
            foreach (GL_STATION IT in MelakaStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Melaka.Add(LT);
            }

            List<LOCATION> NegeriSembilan = new List<LOCATION>();
            var NegeriSembilanStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("10");
            foreach (GL_STATION IT in NegeriSembilanStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                NegeriSembilan.Add(LT);
            }

            List<LOCATION> Pahang = new List<LOCATION>();
            var PahangStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("12");
            foreach (GL_STATION IT in PahangStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Pahang.Add(LT);
            }

            List<LOCATION> PP = new List<LOCATION>();
            var PPStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("14");
            foreach (GL_STATION IT in PPStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                PP.Add(LT);
            }

            List<LOCATION> Perak = new List<LOCATION>();
            var PerakStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("16");
            foreach (GL_STATION IT in PerakStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Perak.Add(LT);
            }

            List<LOCATION> Selangor = new List<LOCATION>();
            var SelangorStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("18");
            foreach (GL_STATION IT in SelangorStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Selangor.Add(LT);
            }

            List<LOCATION> Terengganu = new List<LOCATION>();
            var TerengganuStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("20");
            foreach (GL_STATION IT in TerengganuStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Terengganu.Add(LT);
            }

            List<LOCATION> KL = new List<LOCATION>();
            var KLStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("22");
            foreach (GL_STATION IT in KLStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                KL.Add(LT);
            }

            List<LOCATION> Sabah = new List<LOCATION>();
            var SabahStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("24");
            foreach (GL_STATION IT in SabahStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Sabah.Add(LT);
            }

            List<LOCATION> Sarawak = new List<LOCATION>();
            var SarawakStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("26");
            foreach (GL_STATION IT in SarawakStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Sarawak.Add(LT);
            }

            List<LOCATION> Perlis = new List<LOCATION>();
            // As in the other generators, Perlis is looked up with "54" rather than a code in the
            // even run.
            var PerlisStation = AppGlobals.GL_STATION_GET_BY_CONTINGENT_CODE("54");
            foreach (GL_STATION IT in PerlisStation)
            {
                LOCATION LT = new LOCATION();
                AppGlobals.PropertyMatcher<GL_STATION, MivaRio.Models.LOCATION>.GenerateMatchedObject(IT, LT);
                Perlis.Add(LT);
            }
            // Same fourteen entries in the same order as the other two generators, so a view bound
            // to States keeps the same state layout whichever source was chosen.
            States = new List<MivaRio.Models.STATE>
            {
                new MivaRio.Models.STATE { TITLE = "Johor", IMAGE = "negeri_johor", LOCATION = Johor },
                new MivaRio.Models.STATE { TITLE = "Kedah", IMAGE = "negeri_kedah", LOCATION = Kedah },
                new MivaRio.Models.STATE { TITLE = "Kelantan", IMAGE = "negeri_kelantan", LOCATION = Kelantan },
                new MivaRio.Models.STATE { TITLE = "Kuala Lumpur", IMAGE = "negeri_kuala_lumpur", LOCATION = KL },
                new MivaRio.Models.STATE { TITLE = "Melaka", IMAGE = "negeri_melaka", LOCATION = Melaka },
                new MivaRio.Models.STATE { TITLE = "Negeri Sembilan", IMAGE = "negeri_sembilan", LOCATION = NegeriSembilan },
                new MivaRio.Models.STATE { TITLE = "Pahang", IMAGE = "negeri_pahang", LOCATION = Pahang },
                new MivaRio.Models.STATE { TITLE = "Pulau Pinang", IMAGE = "negeri_penang", LOCATION = PP },
                new MivaRio.Models.STATE { TITLE = "Perak", IMAGE = "negeri_perak", LOCATION = Perak },
                new MivaRio.Models.STATE { TITLE = "Perlis", IMAGE = "negeri_perlis", LOCATION = Perlis },
                new MivaRio.Models.STATE { TITLE = "Sabah", IMAGE = "negeri_sabah", LOCATION = Sabah },
                new MivaRio.Models.STATE { TITLE = "Sarawak", IMAGE = "negeri_sarawak", LOCATION = Sarawak },
                new MivaRio.Models.STATE { TITLE = "Selangor", IMAGE = "negeri_selangor", LOCATION = Selangor },
                new MivaRio.Models.STATE { TITLE = "Terengganu", IMAGE = "negeri_terengganu", LOCATION = Terengganu },
            };
        }
	}
}
