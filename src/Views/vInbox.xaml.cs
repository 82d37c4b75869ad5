/*
 * Code-behind for a Xamarin.Forms page; it only loads the page's compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MivaRio.ViewModels;

namespace MivaRio.Views
{ 
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vInbox : ContentPage
    {
        public vInbox()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
