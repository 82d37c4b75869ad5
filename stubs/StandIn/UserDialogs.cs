// Stand-in for Acr.UserDialogs: each dialog is printed and answered by the user (StandIn.User).
using System;
using System.Threading;
using System.Threading.Tasks;
using StandIn;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Confirm(ConfirmConfig config);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        IProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
    }

    public interface IProgressDialog : IDisposable
    {
        string Title { get; set; }
        int PercentComplete { get; set; }
    }

    public enum MaskType { Black, Clear, Gradient, None }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; } = "Ok";
        public string CancelText { get; set; } = "Cancel";
        public Action<bool> OnAction { get; set; }
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new PrintedDialogs();
    }

    class PrintedDialogs : IUserDialogs
    {
        public IDisposable Confirm(ConfirmConfig config)
        {
            var answer = User.Choose("confirm", config.Title, config.Message, config.OkText, config.OkText, config.CancelText) == config.OkText;
            FormsPlatform.Current.Later(() => config.OnAction?.Invoke(answer));
            return new Shown(null);
        }

        /// <summary>
        /// The cancel token is ignored, unlike Acr.UserDialogs, which dismisses the dialog when the
        /// token is cancelled.
        /// </summary>
        public Task<bool> ConfirmAsync(string message, string title, string okText, string cancelText, CancellationToken? cancelToken)
        {
            okText = okText ?? "Ok";
            var answer = User.Choose("confirm", title, message, okText, okText, cancelText ?? "Cancel") == okText;
            var result = new TaskCompletionSource<bool>();
            FormsPlatform.Current.Later(() => result.SetResult(answer));
            return result.Task;
        }

        public IProgressDialog Progress(string title, Action onCancel, string cancelText, bool show, MaskType? maskType)
        {
            if (show) User.Show("[progress] " + title);
            return new Shown(title);
        }

        class Shown : IProgressDialog
        {
            public Shown(string title) { Title = title; }
            public string Title { get; set; }
            public int PercentComplete { get; set; }
            /// <summary>
            /// Does nothing, unlike Acr.UserDialogs, where disposing hides the dialog; later Title
            /// and PercentComplete values are stored but never shown.
            /// </summary>
            public void Dispose() { }
        }
    }
}
