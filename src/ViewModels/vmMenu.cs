/*
 * Builds the fixed two-level side menu. Each entry either holds a submenu list or a `LINK` code
 * with a null `SUBMENUs`. The lists are created once, in the constructor.
 */
using System.Collections.Generic;
using MivaRio.Models;
using MivaRio.Views;
using Xamarin.Forms;

namespace MivaRio.ViewModels
{
    public class vmMenu : BaseViewModel
    {
        public List<MENU> Menus { get; private set; }

        public vmMenu()
        {
            // This title is a fixed string and is not passed through `App.Translate`.
            Title = "Menu";

            GenerateMenuList();
        }

        public void GenerateMenuList()
        {
            // Submenu entries whose `LINK` is a short code rather than a web address. Their titles
            // are not translated.
            var DALNORENList = new List<SUBMENU>()
            {
                new SUBMENU { TITLE = "Ibu Pejabat Bukit Aman", IMAGE = "vspsmall", CATEGORY="", LINK="BA"},
                new SUBMENU { TITLE = "Ibu Pejabat Kontinjen", IMAGE = "vspsmall", CATEGORY="", LINK="IPK" },
                new SUBMENU { TITLE = "Ibu Pejabat Daerah", IMAGE = "vspsmall", CATEGORY="", LINK="IPD" },
                new SUBMENU { TITLE = "Balai", IMAGE = "vspsmall", CATEGORY="", LINK="BALAI" },
            };

            // Submenu entries whose `LINK` is a full web address. Their titles are also not
            // translated.
            var SocialMediaList = new List<SUBMENU>()
            {
                new SUBMENU { TITLE = "Facebook", IMAGE = "logo_facebook", CATEGORY="", LINK="https://www.facebook.com/examplepolice"},
                new SUBMENU { TITLE = "Instagram", IMAGE = "logo_instagram", CATEGORY="", LINK="https://www.instagram.com/examplepolice" },
                new SUBMENU { TITLE = "Twitter", IMAGE = "logo_twitter", CATEGORY="", LINK="https://twitter.com/examplepolice" },
                new SUBMENU { TITLE = "Youtube", IMAGE = "logo_youtube", CATEGORY="", LINK="https://www.youtube.com/c/examplepolice" },
                new SUBMENU { TITLE = "DALNOREN", IMAGE = "globe_outline", CATEGORY="", LINK="https://www.police-portal.example" },
            };
            // Top-level entries. The first two open a submenu and have an empty `LINK`. The last
            // two carry the "ABOUTUS" and "LOGOUT" codes with no submenu. Only these titles go
            // through translation.
            Menus = new List<MENU>()
            {
                new MENU { TITLE = App.Translate("Formasi"), IMAGE = "vspsmall", CATEGORY="", LINK="", SUBMENUs=DALNORENList},
                new MENU { TITLE = App.Translate("Media Sosial DALNOREN"), IMAGE = "earth_outline", CATEGORY="", LINK="", SUBMENUs=SocialMediaList},
                new MENU { TITLE = App.Translate("Mengenai Kami"), IMAGE = "information_circle_outline", CATEGORY="", LINK="ABOUTUS", SUBMENUs=null},
                new MENU { TITLE = App.Translate("Log Keluar"), IMAGE = "log_out_outline", CATEGORY="", LINK="LOGOUT", SUBMENUs=null},
            };
        }
    }
}
