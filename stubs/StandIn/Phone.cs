// Stand-in for the phone's device state (network, permissions, position, camera, storage, launcher),
// settable by tests and by the start's command line.
using System;
using System.Collections.Generic;
using System.IO;

namespace StandIn
{
    public static class Phone
    {
        public static bool Connected = true;
        public static bool PermissionsGranted = true;
        /// <summary>The device position as (latitude, longitude); null when the device has none.</summary>
        public static Tuple<double, double> Position;
        /// <summary>A file that the camera, the video camera and the file picker hand a copy of; null: none.</summary>
        public static string CameraFile;
        public static string DataFolder = Path.Combine(Path.GetTempPath(), "MivaRio");
        /// <summary>What the launcher opened: files and addresses.</summary>
        public static readonly List<string> Opened = new List<string>();

        public static string Folder(string name)
        {
            var path = Path.Combine(DataFolder, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static void Open(string what)
        {
            lock (Opened) Opened.Add(what);
            User.Show("[open] " + what);
        }
    }
}
