/*
 * Plain data holders for the app's screens: media links and images, announcement text, a
 * navigation tree whose Roots map each Nodes entry to its SubRoots, menus with nested submenus,
 * states with their locations, and map coordinates. Nearly everything is an auto-property; only
 * LOCATION.ADDRESS and MAPINFO.POINT compute values, reworking the stored text on every read.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace MivaRio.Models
{
    public class mMain
    {
        public mMain()
        {

        }
    }

    public class mMedia
    {
        public string imageLink { get; set; }

        public mMedia()
        {

        }
    }

    public class mAnnouncement
    {
        public string message { get; set; }

        public mAnnouncement()
        {

        }
    }

    public class mMediaDisplay
    {
        public ImageSource imageS { get; set; }

        public mMediaDisplay()
        {

        }
    }

    public class Roots
    {
        public string ImageSource { get; set; }

        public string Root { get; set; }

        public Command navigateTo { get; set; }

        /// <summary>
        /// Nodes overrides neither Equals nor GetHashCode, so a lookup finds an entry only through
        /// the very object used as the key, not an equal-looking copy.
        /// </summary>
        public Dictionary<Nodes, List<SubRoots>> Node { get; set; }

        public Roots()
        {

        }
    }

    public class Nodes
    {
        public string ImageSource { get; set; }

        public string Node { get; set; }

        public Command navigateTo { get; set; }

        public Nodes()
        {

        }
    }

    public class SubRoots
    {
        public string SubRoot { get; set; }

        public SubRoots()
        {

        }
    }

    public class MENU
    {
        public string IMAGE { get; set; }
        public string TITLE { get; set; }
        public string CATEGORY { get; set; }
        public string LINK { get; set; }
        public List<SUBMENU> SUBMENUs { get; set; }
    }

    public class SUBMENU
    {
        public string IMAGE { get; set; }
        public string TITLE { get; set; }
        public string CATEGORY { get; set; }
        public string LINK { get; set; }
    }

    public class STATE
    {
        [AppGlobals.MatchParent("TITLE")]
        public string TITLE { get; set; }
        [AppGlobals.MatchParent("IMAGE")]
        public string IMAGE { get; set; }
        [AppGlobals.MatchParent("CATEGORY")]
        public string CATEGORY { get; set; }
        /// <summary>
        /// Nothing creates this list, so it stays null until assigned.
        /// </summary>
        public List<LOCATION> LOCATION { get; set; }
    }

    public class LOCATION
    {
        [AppGlobals.MatchParent("TITLE")]
        public string TITLE { get; set; }
        private string address;
        [AppGlobals.MatchParent("ADDRESS")]
        public string ADDRESS
        {
            // Each read swaps every comma for a line break, so "Level 2,Main St" comes back as two
            // lines, and a null stored value reads as empty. The setter keeps raw text, so writing
            // a read value back stores line breaks instead of commas.
            get { return address?.Replace(",", Environment.NewLine) ?? string.Empty; }
            set { address = value; }
        }
        [AppGlobals.MatchParent("CONTACT_NO")]
        public string CONTACT_NO { get; set; }
        [AppGlobals.MatchParent("FAX_NO")]
        public string FAX_NO { get; set; }
        [AppGlobals.MatchParent("EMAIL")]
        public string EMAIL { get; set; }
        [AppGlobals.MatchParent("LATITUDE")]
        public string LATITUDE { get; set; }
        [AppGlobals.MatchParent("LONGITUDE")]
        public string LONGITUDE { get; set; }
        [AppGlobals.MatchParent("IMAGE")]
        public string IMAGE { get; set; }
    }

    public class MAPINFO
    {
        public string LATITUDE { get; set; }
        public string LONGITUDE { get; set; }
        public Position POINT
        {
            get
            {
                // TryParse sets its output to 0 on failure, so null or unparsable text silently
                // becomes 0: LATITUDE "abc" with LONGITUDE "3.1" gives Position(0, 3.1).
                double lat = 0.0, lng = 0.0;
                double.TryParse(LATITUDE, out lat);
                double.TryParse(LONGITUDE, out lng);
                return new Position(lat, lng);
            }
        }
    }
}
