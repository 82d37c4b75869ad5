// Stand-ins for the device plug-ins (Plugin.DeviceInfo, Plugin.Connectivity, Plugin.Permissions,
// Plugin.AudioRecorder) and for the init calls of Xamarin.Forms.DataGrid and Xamarin.Forms.Svg.
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;
using StandIn;

namespace Plugin.DeviceInfo.Abstractions
{
    public enum Platform { Unknown, Android, iOS }
}

namespace Plugin.DeviceInfo
{
    public class CrossDeviceInfo
    {
        public static CrossDeviceInfo Current { get; } = new CrossDeviceInfo();

        /// <summary>The app's assembly version: Major.Minor.Build is the version, Revision the build.</summary>
        static Version version => Xamarin.Forms.Application.Current.GetType().Assembly.GetName().Version;
        public string AppVersion => $"{version.Major}.{version.Minor}.{version.Build}";
        public string AppBuild => version.Revision.ToString();
        /// <summary>
        /// Always Android in this stub, unlike the plugin, which reports the platform the app
        /// really runs on.
        /// </summary>
        public Abstractions.Platform Platform => Abstractions.Platform.Android;
        public string Id => "standin-" + Environment.MachineName.ToLowerInvariant();
        public string Manufacturer => "StandIn";
        public string Model => "Phone";
    }
}

namespace Plugin.Connectivity
{
    public class CrossConnectivity
    {
        public static CrossConnectivity Current { get; } = new CrossConnectivity();
        public bool IsConnected => Phone.Connected;
    }
}

namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }
}

namespace Plugin.Permissions
{
    public class BasePermission { }
    public class CameraPermission : BasePermission { }
    public class MicrophonePermission : BasePermission { }
    public class LocationPermission : BasePermission { }

    public class CrossPermissions
    {
        public static CrossPermissions Current { get; } = new CrossPermissions();

        /// <summary>
        /// The permission type is ignored and no one is asked: one flag grants or denies every
        /// permission, unlike the plugin, which prompts for each permission separately.
        /// </summary>
        public Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new() =>
            Task.FromResult(Phone.PermissionsGranted ? PermissionStatus.Granted : PermissionStatus.Denied);
    }
}

namespace Plugin.AudioRecorder
{
    /// <summary>The microphone: records silence, and on stopping writes a WAV file of the recorded length.</summary>
    public class AudioRecorderService
    {
        const int Rate = 8000;
        DateTime started;

        public bool StopRecordingAfterTimeout { get; set; }
        public TimeSpan TotalAudioTimeout { get; set; }
        /// <summary>
        /// Never read in this stub, so a recording ends only on StopRecording, unlike the plugin,
        /// which can stop by itself on silence.
        /// </summary>
        public bool StopRecordingOnSilence { get; set; }
        public bool IsRecording { get; private set; }
        public string FilePath { get; private set; }

        /// <summary>Fails without the microphone permission, as a phone's recorder does.</summary>
        public Task StartRecording()
        {
            if (!Phone.PermissionsGranted) throw new UnauthorizedAccessException("The microphone permission was not granted.");
            started = DateTime.Now;
            IsRecording = true;
            User.Show("[microphone] recording");
            return Task.CompletedTask;
        }

        public Task StopRecording(bool continueProcessing = true)
        {
            if (!IsRecording) return Task.CompletedTask;
            IsRecording = false;
            var length = DateTime.Now - started;
            // The timeout only trims the written length once StopRecording is called, unlike the
            // plugin, which stops recording by itself when the timeout passes.
            if (StopRecordingAfterTimeout && length > TotalAudioTimeout) length = TotalAudioTimeout;
            int samples = (int)(length.TotalSeconds * Rate), bytes = samples * 2;
            FilePath = Path.Combine(Phone.Folder("Recordings"), "ARS_recording.wav");
            using (var w = new BinaryWriter(File.Create(FilePath)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + bytes); w.Write("WAVEfmt ".ToCharArray());
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(Rate); w.Write(Rate * 2); w.Write((short)2); w.Write((short)16);
                w.Write("data".ToCharArray()); w.Write(bytes); w.Write(new byte[bytes]);
            }
            User.Show($"[microphone] {length.TotalSeconds:0.0} s in {FilePath}");
            return Task.CompletedTask;
        }
    }
}

namespace Xamarin.Forms.DataGrid
{
    public static class DataGridComponent
    {
        public static void Init() { }
    }
}

namespace Xamarin.Forms.Svg
{
    public static class SvgImageSource
    {
        public static void RegisterAssembly(Assembly assembly = null) { }
    }
}
