using Xamarin.Forms;

namespace MivaRio._CrossPlatform
{
    /// <summary>A web view whose pages may use the location, the camera and the microphone; the platform's renderer grants them.</summary>
    public class GeoWebView : WebView
    {
    }
}
