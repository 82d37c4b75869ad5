// Stand-in for Octane's VideoPlayer (no renderer): a view that holds its settings and source.
using Xamarin.Forms;

namespace Octane.Xamarin.Forms.VideoPlayer
{
    public enum FillMode { Resize, ResizeAspect, ResizeAspectFill }

    public class VideoPlayer : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(VideoPlayer));

        public bool AutoPlay { get; set; }
        public bool DisplayControls { get; set; }
        public bool Repeat { get; set; }
        public FillMode FillMode { get; set; }
        public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    }
}
