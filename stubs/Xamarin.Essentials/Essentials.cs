// Stand-in for the device members of Xamarin.Essentials that the app calls: platform, position, camera,
// video camera, file picker, cache folder, launcher and permissions, all from the stand-in phone.
using System;
using System.IO;
using System.Threading.Tasks;
using StandIn;

namespace Xamarin.Essentials
{
    public struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;
        DevicePlatform(string name) { this.name = name; }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => name == other.name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Always Android in this stub, unlike Xamarin.Essentials, which reports the platform of
        /// the device the app runs on.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message) { }
    }

    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public abstract class BasePermission { }
        public class Camera : BasePermission { }
        public class Microphone : BasePermission { }
        public class LocationWhenInUse : BasePermission { }

        /// <summary>
        /// The permission type is ignored and the user is never asked: one flag grants or denies
        /// all of them, unlike Xamarin.Essentials, which requests each permission separately.
        /// </summary>
        public static Task<PermissionStatus> RequestAsync<T>() where T : BasePermission, new() =>
            Task.FromResult(Phone.PermissionsGranted ? PermissionStatus.Granted : PermissionStatus.Denied);
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public static class Geolocation
    {
        /// <summary>The device position; null when it has none. Without the location permission it throws, as the device does.</summary>
        public static Task<Location> GetLocationAsync()
        {
            if (!Phone.PermissionsGranted) throw new PermissionException("Location permission was not granted.");
            var position = Phone.Position;
            return Task.FromResult(position == null ? null : new Location(position.Item1, position.Item2));
        }
    }

    public static class FileSystem
    {
        public static string CacheDirectory => Phone.Folder("Cache");
    }

    public class FileBase
    {
        public FileBase(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
            ContentType = ContentTypes.For(fullPath);
        }

        public string FullPath { get; }
        public string FileName { get; }
        public string ContentType { get; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class FileResult : FileBase
    {
        public FileResult(string fullPath) : base(fullPath) { }
    }

    public class ReadOnlyFile : FileBase
    {
        public ReadOnlyFile(string fullPath) : base(fullPath) { }
    }

    static class ContentTypes
    {
        public static string For(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".png": return "image/png";
                case ".gif": return "image/gif";
                case ".mp4": return "video/mp4";
                case ".wav": return "audio/wav";
                case ".pdf": return "application/pdf";
                default: return "application/octet-stream";
            }
        }
    }

    public class PickOptions
    {
        public static PickOptions Default { get; } = new PickOptions();
    }

    /// <summary>Each pick or capture hands a copy of the phone's camera file; with none, the pick is cancelled.</summary>
    public static class FilePicker
    {
        /// <summary>
        /// The options are ignored, so the camera file is handed back whatever its type, unlike
        /// Xamarin.Essentials, which limits the pick to the requested file types.
        /// </summary>
        public static Task<FileResult> PickAsync(PickOptions options = null) => Task.FromResult(Capture.Copy("Picked"));
    }

    public static class MediaPicker
    {
        public static Task<FileResult> CapturePhotoAsync() => Task.FromResult(Capture.Take("photo"));
        public static Task<FileResult> CaptureVideoAsync() => Task.FromResult(Capture.Take("video"));
    }

    static class Capture
    {
        static int count;

        /// <summary>A capture is named as a camera names it: its kind and a number of its own.</summary>
        public static FileResult Take(string what) =>
            Copy("Camera", $"{what}_{count + 1:D4}{Path.GetExtension(Phone.CameraFile)}")
            ?? throw new FeatureNotSupportedException($"This phone has no camera to take a {what}.");

        /// <summary>Each pick or capture is a copy of its own, as the device hands it.</summary>
        public static FileResult Copy(string folder, string name = null)
        {
            if (Phone.CameraFile == null) return null;
            var copy = Path.Combine(Phone.Folder(Path.Combine(folder, (++count).ToString())), name ?? Path.GetFileName(Phone.CameraFile));
            File.Copy(Phone.CameraFile, copy, true);
            User.Show($"[{folder.ToLowerInvariant()}] {copy}");
            return new FileResult(copy);
        }
    }

    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            // Nothing is opened: the address is only recorded and printed, unlike
            // Xamarin.Essentials, which hands it to the app that handles it.
            Phone.Open(uri.ToString());
            return Task.CompletedTask;
        }

        public static Task OpenAsync(OpenFileRequest request)
        {
            Phone.Open(request.File.FullPath);
            return Task.CompletedTask;
        }
    }
}
