/*
 * Shows a popup with a send button and a cancel button, and lets the caller await which one was
 * pressed. ConfirmSendRecording pushes the popup and returns a task. A button's handler pops the
 * popup and then completes that task.
 */
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace MivaRio.Views
{
    /// <summary>
    /// The popup shown while the panic recording runs: it answers true when the user stops it to
    /// send the recording, false when the user cancels.
    /// </summary>
    public class CustomPopup : PopupPage
    {
        /// <summary>
        /// It completes at most once: TrySetResult ignores any later tap, such as a second button
        /// pressed before the popup has gone.
        /// </summary>
        readonly TaskCompletionSource<bool> answer = new TaskCompletionSource<bool>();

        CustomPopup(INavigation navigation)
        {
            var btnStop = new Button { Text = App.Translate("Hantar"), BackgroundColor = Color.Red };
            var btnCancel = new Button { Text = App.Translate("Batal") };
            btnStop.Clicked += async (sender, e) => await Close(navigation, true);
            btnCancel.Clicked += async (sender, e) => await Close(navigation, false);
            Content = new StackLayout
            {
                Padding = 20,
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                Children = { new Label { Text = App.Translate("Sedang merakam..."), HorizontalTextAlignment = TextAlignment.Center }, btnStop, btnCancel },
            };
        }

        async Task Close(INavigation navigation, bool stop)
        {
            // The popup is popped before the answer is set, so the caller resumes only after the
            // popup has been removed.
            await navigation.PopPopupAsync();
            answer.TrySetResult(stop);
        }

        public static async Task<bool> ConfirmSendRecording(INavigation navigation)
        {
            var popup = new CustomPopup(navigation);
            await navigation.PushPopupAsync(popup);
            return await popup.answer.Task;
        }
    }
}
