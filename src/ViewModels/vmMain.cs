/*
 * Builds the home screen's image and announcement lists. It first refreshes the local
 * advertisement images from the web service, then reads the local advertisement and announcement
 * tables. `loadAdvertisement` marks every stored advertisement inactive. It then reactivates,
 * downloading where needed, each file name the server lists. `CreateMainView` turns the stored
 * rows into `mMedia` image paths and picks each announcement's text by `App.Language`. The lists
 * are assigned only after all of this, and change notifications are raised for them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PCLStorage;
using System.Threading.Tasks;
using MivaRio.Models;
using static MivaRio.SQLiteDatabase;
using static MivaRio.GlobalDatabase;
using Newtonsoft.Json;

namespace MivaRio.ViewModels
{
    public class vmMain : BaseViewModel
    {
        public List<mMedia> Media { get; private set; }
        public List<mAnnouncement> Announcement { get; private set; }

        public string label1 { get; private set; } = App.Translate("Pengumuman");
        public string label2 { get; private set; } = App.Translate("Perkhidmatan");
        public string label3 { get; private set; } = App.Translate("Aduan");
        public string label4 { get; private set; } = App.Translate("Balik Kampung");
        public string label5 { get; private set; } = App.Translate("Butang Panik");

        public vmMain()
        {
            CreateMainView();
            Title = App.Translate("Laman Utama");
        }

        /// <summary>
        /// async void, so the constructor returns before data loads and exceptions cannot be
        /// awaited. Media and Announcement stay null until the download finishes; setting them
        /// then tells the bound views.
        /// </summary>
        public async void CreateMainView()
        {
            
            List<mMedia> media = new List<mMedia>();
            List<mAnnouncement> announcement = new List<mAnnouncement>();

            // The result of the download is ignored, so even when the server call fails the lists
            // are still built from whatever is already stored locally.
            await loadAdvertisement();

            //Put Media Object Here
            var admobjects = AppGlobals.GL_ADVERTISEMENT_GET_ALL();
            foreach (GL_ADVERTISEMENT _ADV in admobjects)
            {
                // `TITLE_MY` holds the local file path written by `loadAdvertisement`, so it is
                // used as the image link.
                media.Add(new mMedia() { imageLink = _ADV.TITLE_MY });
            }

            #region

            var annobjects = AppGlobals.GL_ANNOUNCEMENT_GET_ALL();
            foreach(GL_ANNOUNCEMENT _ANN in annobjects)
            {
                // Chooses the announcement text for the language code. "TM" and "CH" use their own
                // columns, "BM" uses `CONTENT_MY`, and any other value, such as "EN" or null,
                // falls back to `CONTENT_EN`. For example, "EN" fails the first two checks, and
                // the ternary then picks `CONTENT_EN`.
                if (App.Language == "TM")
                {
                    announcement.Add(new mAnnouncement() { message = _ANN.CONTENT_TM });
                }
                else if (App.Language == "CH")
                {
                    announcement.Add(new mAnnouncement() { message = _ANN.CONTENT_CH });
                }
                else
                {
                    announcement.Add(new mAnnouncement() { message = (App.Language == "BM" ? _ANN.CONTENT_MY : _ANN.CONTENT_EN) });
                }
            }

            this.Media = media;
            this.Announcement = announcement;
            // The properties have private auto-setters that raise nothing, so the notifications
            // are sent explicitly after both assignments.
            OnPropertyChanged(nameof(Media));
            OnPropertyChanged(nameof(Announcement));

            #endregion

        }

        /// <summary>
        /// Syncs local advertisement images with the server's file list and returns whether the
        /// reply was usable. The reply is a JSON array of file names. A null status returns false
        /// before any row is changed. A status other than "true" returns true without changing
        /// anything.
        /// </summary>
        private async Task<bool> loadAdvertisement()
        {
            GALVONEXResult _GALVONEXResult = new GALVONEXResult();
            WebService WS = new WebService();
            try
            {
                _GALVONEXResult = await WS.Result<GALVONEXResult>(WebService.VSPApiService.loadImagePath, "");

                if (_GALVONEXResult.status == null)
                {
                    return false;
                }

                if (_GALVONEXResult.status == "true")
                {

                    IList<string> _GALVONEXParams = JsonConvert.DeserializeObject<IList<string>>(_GALVONEXResult.result.ToString());

                    //UpdateStatus

                    var admobjectsAll = AppGlobals.GL_ADVERTISEMENT_GET_ALL();
                    // Every stored advertisement is first set to status 0. Only names in the
                    // current server list are set back to 1 below, so rows the server no longer
                    // lists end up at 0.
                    foreach (GL_ADVERTISEMENT _ADV in admobjectsAll)
                    {
                        _ADV.STATUS = 0;
                        AppGlobals.GL_ADVERTISEMENT_SAVE(_ADV);
                    }

                    foreach (var item in _GALVONEXParams)
                    {
                        //Save data to database
                        
                        if (item!="Thumbs.db" && IsPlainFileName(item))
                        {
                            GL_ADVERTISEMENT _GL_ADVERTISEMENT;
                            _GL_ADVERTISEMENT = AppGlobals.GL_ADVERTISEMENT_GET_BY_NAME(item);
                            // No stored row for this name: the image is downloaded, written to
                            // local storage and a new row is created with its path and bytes.
                            if (_GL_ADVERTISEMENT == null)
                            {
                                GALVONEXResult _GALVONEXResult1 = new GALVONEXResult();
                                GALVONEXParamsFileName _GALVONEXParams1 = new GALVONEXParamsFileName();
                                WebService _WS1 = new WebService();
                                _GALVONEXParams1.filename = item;
                                string model1 = JsonConvert.SerializeObject(_GALVONEXParams1);
                                byte[] fileContent;
                                // The request body is the JSON form of an object holding just the
                                // file name. The reply is read as raw bytes.
                                fileContent = await WS.ResultImage<byte[]>(WebService.VSPApiService.downloadImagefromPath, model1);

                                var file = await FileSystem.Current.LocalStorage
                                        .CreateFileAsync(item, CreationCollisionOption.ReplaceExisting);

                                using (var outputStream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                                {
                                    outputStream.Write(fileContent, 0, fileContent.Length);
                                }
                                _GL_ADVERTISEMENT = new GL_ADVERTISEMENT();
                                _GL_ADVERTISEMENT.TITLE_MY = file.Path;
                                // The bytes are kept in the row as well as in the file.
                                _GL_ADVERTISEMENT.IMAGE_MY = fileContent;
                                _GL_ADVERTISEMENT.STATUS = 1;
                            }
                            else
                            {
                                // The row exists but its file is gone from the device, so the
                                // image is downloaded again and the row's path and bytes are
                                // refreshed.
                                if (File.Exists(_GL_ADVERTISEMENT.TITLE_MY) == false)
                                {
                                    GALVONEXResult _GALVONEXResult1 = new GALVONEXResult();
                                    GALVONEXParamsFileName _GALVONEXParams1 = new GALVONEXParamsFileName();
                                    WebService _WS1 = new WebService();
                                    _GALVONEXParams1.filename = item;
                                    string model1 = JsonConvert.SerializeObject(_GALVONEXParams1);

                                    byte[] fileContent;
                                    fileContent = await WS.ResultImage<byte[]>(WebService.VSPApiService.downloadImagefromPath, model1);

                                    var file = await FileSystem.Current.LocalStorage
                                            .CreateFileAsync(item, CreationCollisionOption.ReplaceExisting);

                                    using (var outputStream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                                    {
                                        outputStream.Write(fileContent, 0, fileContent.Length);
                                    }
                                    _GL_ADVERTISEMENT.TITLE_MY = file.Path;
                                    _GL_ADVERTISEMENT.IMAGE_MY = fileContent;
                                    _GL_ADVERTISEMENT.STATUS = 1;
                                }
                                else
                                {
                                    // Row and file both exist, so no download happens; the row is
                                    // only marked active again.
                                    _GL_ADVERTISEMENT.STATUS = 1;
                                }

                            }
                            // Saves new and existing rows alike; the save call is shared by both
                            // branches.
                            AppGlobals.GL_ADVERTISEMENT_SAVE(_GL_ADVERTISEMENT);
                        }

                    }
                }
            }
            catch (Exception xc)
            {
                // Any exception is written to the console and reported as false. Advertisements
                // already reset to 0 or saved before the failure keep those changes.
                System.Console.WriteLine(xc.Message);
                return false;
            }
            return true;

        }

        /// <summary>
        /// Accepts a name only if it is non-empty, is not "." or "..", and contains no '/' or '\\'
        /// and no character the platform forbids in file names. For example, "promo.jpg" passes,
        /// while "../promo.jpg" fails because of the '/'.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name != "." && name != ".."
                && name.IndexOfAny(new[] { '/', '\\' }) < 0
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }
    }
}
