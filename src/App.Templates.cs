using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MivaRio
{
    public partial class App : Application
    {
        /// <summary>
        /// Template that shows its content on a white grid.
        /// </summary>
        internal static ControlTemplate WhiteContentTemplate => new ControlTemplate(() =>
        {
            var grid = new Grid { BackgroundColor = Color.White };
            grid.Children.Add(new ContentPresenter());
            return grid;
        });

        /// <summary>
        /// Template that shows its content as it is.
        /// </summary>
        internal static ControlTemplate PlainContentTemplate => new ControlTemplate(() => new ContentPresenter());

        /// <summary>
        /// Supported Actions
        /// </summary>
        [Flags]
        public enum NotificationAction
        {
            /// <summary>
            /// Values are powers of two so they combine, e.g. Clicked | Dismissed = 6.
            /// </summary>
            Timeout = 1,
            Clicked = 2,
            Dismissed = 4,
            ApplicationHidden = 8,
            Failed = 16
        }
    }
}
