/*
 * Xamarin.Forms page whose constructor only builds the layout declared in its XAML, which the
 * attribute compiles ahead of time.
 */
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;
using MivaRio.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Plugin.DeviceInfo;
using Acr.UserDialogs;
using MivaRio.Views;

namespace MivaRio.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class vUpload : ContentPage
	{
		public vUpload()
		{
			// Named XAML elements stay null until this call builds them.
			InitializeComponent();
		}
	}
}
