/*
 * Shows a two-section "about us" page whose texts come from AppGlobals records 1 and 2, with the
 * title and back labels passed through App.Translate. App.Language picks the fields: TM and CH use
 * their own fields, BM uses the unsuffixed ones, and any other code uses the English ones. The
 * back button closes the page by popping the modal stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vAboutUs : ContentPage
    {
        public vAboutUs()
        {
            // Must run before the assignments below, since it creates the named labels they write
            // to.
            InitializeComponent();

            labelTitle.Text = App.Translate("Mengenai Kami");
            labelBack.Text = App.Translate("Kembali");

            GlobalDatabase.GL_ABOUTUS aboutA = AppGlobals.GL_ABOUTUS_GET(1);
            // If record 1 is missing, the section A labels keep whatever the XAML gave them.
            if (aboutA != null)
            {
                if (App.Language == "TM")
                {
                    // In section A a "|" in the stored text marks a line break and becomes the
                    // platform newline; a field with no text leaves its label empty, as in section B.
                    contexta1.Text = aboutA.TITLE_TM?.Replace("|", Environment.NewLine);
                    contexta2.Text = aboutA.CONTENT_TM?.Replace("|", Environment.NewLine);
                }
                else if (App.Language == "CH")
                {
                    contexta1.Text = aboutA.TITLE_CH?.Replace("|", Environment.NewLine);
                    contexta2.Text = aboutA.CONTENT_CH?.Replace("|", Environment.NewLine);
                }
                else
                {
                    // Any code other than TM, CH or BM, such as "EN", falls through to the _EN
                    // fields; "BM" takes TITLE and CONTENT.
                    contexta1.Text = App.Language == "BM" ? aboutA.TITLE?.Replace("|", Environment.NewLine) : aboutA.TITLE_EN?.Replace("|", Environment.NewLine);
                    contexta2.Text = App.Language == "BM" ? aboutA.CONTENT?.Replace("|", Environment.NewLine) : aboutA.CONTENT_EN?.Replace("|", Environment.NewLine);
                }
            }

            GlobalDatabase.GL_ABOUTUS aboutB = AppGlobals.GL_ABOUTUS_GET(2);
            if (aboutB != null)
            {
                if (App.Language == "TM")
                {
                    // Section B is shown exactly as stored, with no "|" replacement, so a "|"
                    // appears literally.
                    contextb1.Text = aboutB.TITLE_TM;
                    contextb2.Text = aboutB.CONTENT_TM;
                }
                else if (App.Language == "CH")
                {
                    contextb1.Text = aboutB.TITLE_CH;
                    contextb2.Text = aboutB.CONTENT_CH;
                }
                else
                {
                    contextb1.Text = App.Language == "BM" ? aboutB.TITLE : aboutB.TITLE_EN;
                    contextb2.Text = App.Language == "BM" ? aboutB.CONTENT : aboutB.CONTENT_EN;
                }
            }
        }

        /// <summary>
        /// PopModalAsync acts on the modal stack, so this expects the page to have been pushed
        /// modally.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
