using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MivaRio.Host;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MivaRio.Tests
{
    /// <summary>
    /// A phone of its own for each test: a new data folder, the device's defaults, and the app started
    /// by the start's own code as a new process would start it.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly string Data = Path.Combine(Path.GetTempPath(), "MivaRio.Tests", Guid.NewGuid().ToString("N"));
        protected Screen Screen;
        protected FormsPlatform Platform;

        protected AppTest()
        {
            User.Print = _ => { };
        }

        /// <summary>Starts the app as a new process does: the app's static state gone, the data folder kept.</summary>
        protected void StartApp(params string[] args)
        {
            foreach (var field in typeof(App).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
                field.SetValue(null, null);
            Platform = Start.Run(new[] { "--data", Data }.Concat(args).ToArray());
            Screen = new Screen(Platform);
        }

        protected T OnMain<T>(Func<T> function) => Platform.Invoke(function);

        public void Dispose()
        {
            var crashes = FormsPlatform.Crashes.ToList();
            FormsPlatform.Crashes.Clear();
            User.Reset();
            Phone.Connected = true;
            Phone.PermissionsGranted = true;
            Phone.Position = null;
            Phone.CameraFile = null;
            Phone.Opened.Clear();
            Assert.Empty(crashes);
        }
    }
}
