/*
 * A page that fetches an attachment's bytes from a web service and opens them in the device's
 * default viewer, and whose button goes back one page. On tap it checks connectivity, shows a
 * progress dialog, sends the file name as JSON, saves the returned bytes to local storage, then
 * launches the saved file.
 */
using System;
using System.IO;
using Acr.UserDialogs;
using Newtonsoft.Json;
using PCLStorage;
using Plugin.Connectivity;
using MivaRio.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MivaRio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class vAttachment : ContentPage
    {
        public vAttachment()
        {
            InitializeComponent();
        }

        async private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await DisplayAlert(App.App_Name, App.Translate("Pastikan telefon bimbit anda mempunyai sambungan internet yang aktif."), "Ok");
                return;
            }

            // The using block closes the dialog when the block ends, whether the launch succeeds
            // or an exception is thrown.
            using (var dialog = UserDialogs.Instance.Progress(App.Translate("Dalam Proses...")))
            {
                object param = ((TappedEventArgs)e).Parameter;
                // The comparison is on the exact type, so a subclass of mAttachment would not
                // match.
                if (param.GetType() == typeof(mAttachment))
                {
                    mAttachment i = (mAttachment)param;
                    string strFileName = i.FileName;
                    GALVONEXResult    respons   = new GALVONEXResult   { };
                    GALVONEXParamsFileName Param= new GALVONEXParamsFileName { };
                    WebService Wservice    = new WebService();
                    Param.filename = strFileName;
                    string x = JsonConvert.SerializeObject(Param);
                    byte[] objImg = await Wservice.ResultImage<byte[]>(WebService.VSPApiService.downloadUploadedImage, x);
                    // Only the last path segment is kept, so "docs/a.pdf" is saved as "a.pdf", and
                    // ReplaceExisting overwrites any earlier file with that name.
                    string strLocalName = System.IO.Path.GetFileName(strFileName);
                    IFile file = await PCLStorage.FileSystem.Current.LocalStorage.CreateFileAsync(strLocalName, CreationCollisionOption.ReplaceExisting);
                    // Disposing the stream before the launch means the viewer opens a fully
                    // written file.
                    using (var stream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                        stream.Write(objImg, 0, objImg.Length);
                    await Launcher.OpenAsync(new OpenFileRequest { File = new ReadOnlyFile(file.Path) });
                }
            }

        }

        async private void Button_Clicked(object sender, EventArgs e)
        {
            // Removes this page from the navigation stack.
            await Navigation.PopAsync();
        }
    }
}
