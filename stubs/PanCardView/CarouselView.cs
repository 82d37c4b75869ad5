// Stand-in for PanCardView's carousel (no renderer): one view from the item template for each item,
// followed by its control views.
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace PanCardView
{
    /// <summary>
    /// Each time ItemsSource changes, refills a StackLayout with one ItemTemplate view per item,
    /// bound to that item; a null source leaves it empty.
    /// </summary>
    [ContentProperty(nameof(Children))]
    public class CarouselView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselView),
            propertyChanged: (b, o, n) => ((CarouselView)b).Build());

        readonly StackLayout box = new StackLayout();

        public CarouselView() => Content = box;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get; set; }
        public bool IsAutoNavigatingAnimationEnabled { get; set; }
        public IList<View> Children { get; } = new List<View>();

        void Build()
        {
            box.Children.Clear();
            foreach (var item in ItemsSource ?? new object[0])
            {
                var view = (View)ItemTemplate.CreateContent();
                view.BindingContext = item;
                box.Children.Add(view);
            }
        }
    }
}

namespace PanCardView.Controls
{
    public class LeftArrowControl : ContentView { }
    public class RightArrowControl : ContentView { }
    public class IndicatorsControl : ContentView
    {
        public int ToFadeDuration { get; set; }
    }
}
