using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace MivaRio
{
    /// <summary>
    /// The client of the app's service. Each call is a POST of the given JSON to the "Api Url" setting
    /// (URL2) followed by the endpoint's name; the JSON reply is read into T. A failed call throws, which
    /// the callers report as the service being down.
    /// </summary>
    public class WebService
    {
        public enum Authentication { validateUser }

        public enum VSPApiService
        {
            GetUserInfo, GetState, GetStateDistrict, GetAnnouncement, GetAdvertisement, GetLanguageTranslate,
            GetAduan, GetBalikKampung, GetPanic, GetProgress, semak, requestCodeNew, registerNew, updateMember,
            sendAduanNew, sendBalikKgNew, sendPanic, uploadMediaNew, loadImagePath, downloadImagefromPath,
            downloadUploadedImage, getLatestAppVersion, getLatestAppVersionIOS,
        }

        static readonly HttpClient client = new HttpClient();

        static string Address(string endpoint) => AppGlobals.GL_URL_SETTINGS_GET("URL2").URL.TrimEnd('/') + "/" + endpoint;

        static async Task<HttpResponseMessage> Post(string endpoint, HttpContent content)
        {
            var response = await client.PostAsync(Address(endpoint), content);
            return response.EnsureSuccessStatusCode();
        }

        static async Task<T> Read<T>(string endpoint, HttpContent content)
        {
            var response = await Post(endpoint, content);
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        static HttpContent Json(string json) => new StringContent(json ?? "", Encoding.UTF8, "application/json");

        public Task<T> CheckAuthentication<T>(Authentication service, string json) => Read<T>(service.ToString(), Json(json));

        public Task<T> Result<T>(VSPApiService service, string json) => Read<T>(service.ToString(), Json(json));

        /// <summary>The bytes of a file the service holds; null when it has no such file.</summary>
        public async Task<T> ResultImage<T>(VSPApiService service, string json) where T : class
        {
            var response = await client.PostAsync(Address(service.ToString()), Json(json));
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound) return null;
            return (T)(object)await response.EnsureSuccessStatusCode().Content.ReadAsByteArrayAsync();
        }

        /// <summary>Uploads the files under the reference number, each read from its open stream.</summary>
        public Task<T> Upload<T>(VSPApiService service, string refNo, IList<Media> files) =>
            Read<T>(service.ToString(), Files(refNo, files, file =>
            {
                var bytes = new MemoryStream();
                if (file.media.CanSeek) file.media.Position = 0;
                file.media.CopyTo(bytes);
                return bytes.ToArray();
            }));

        /// <summary>Uploads the files under the reference number, each read from its file location.</summary>
        public Task<T> UploadiOS<T>(VSPApiService service, string refNo, IList<Media> files) =>
            Read<T>(service.ToString(), Files(refNo, files, file => File.ReadAllBytes(file.filelocation)));

        static HttpContent Files(string refNo, IList<Media> files, System.Func<Media, byte[]> bytesOf)
        {
            var form = new MultipartFormDataContent { { new StringContent(refNo ?? ""), "RefNo" } };
            foreach (var file in files)
            {
                var part = new ByteArrayContent(bytesOf(file));
                part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(file.contexttype ?? "application/octet-stream");
                form.Add(part, "files", file.name);
            }
            return form;
        }
    }
}
