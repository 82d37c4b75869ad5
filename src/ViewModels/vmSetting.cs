/*
 * Reflects the saved language choice as four boolean flags for the settings screen.
 */
namespace MivaRio.ViewModels
{
    public class vmSetting : BaseViewModel
    {

        public string label1 { get; private set; } = App.Translate("Bahasa");

        public bool BM { get; set; }
        public bool EN { get; set; }
        public bool CH { get; set; }
        public bool TM { get; set; }

        /// <summary>
        /// Reads the stored settings record for the current user name and sets the flag that
        /// matches `LANGUAGE_CHOSE`. With no record, `BM` is set to true. With a record holding any
        /// other value, all four flags stay false.
        /// </summary>
        public vmSetting()
        {
            Title = App.Translate("Konfigurasi");

            // All flags are cleared first, so at most one of them ends up true.
            BM = false;
            EN = false;
            CH = false;
            TM = false;

            GlobalDatabase.GLOBAL_INFO _objectG01;

            _objectG01 = AppGlobals.GLOBAL_INFO_GET(App.USER_INFO.USER_NAME);


            if (_objectG01 != null)
            {

                if (_objectG01.LANGUAGE_CHOSE == "BM")
                {
                    BM = true;
                }
                if (_objectG01.LANGUAGE_CHOSE == "EN")
                {
                    EN = true;
                }
                if (_objectG01.LANGUAGE_CHOSE == "CH")
                {
                    CH = true;
                }
                if (_objectG01.LANGUAGE_CHOSE == "TM")
                {
                    TM = true;
                }


            }
            else
            {

                // The default when the user has no stored settings.
                BM = true;
            }
        }
    }
}
