/*
 * Binding converters for list rows. One narrows a row to the list's width less a fixed menu width;
 * three turn a row's muted flag into its text, opacity and colour. Each one casts its value
 * directly, so the bound value must be of the expected type.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MivaRio
{
    /// <summary>A list row's width: the list's width less the width (the parameter) its menu takes.</summary>
    public class MenuFitWidthConverter : IValueConverter
    {
        /// <summary>
        /// The parameter is parsed with the invariant culture and must use a dot for decimals. For
        /// example, a width of 360 with parameter "80" gives 280.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (double)value - double.Parse(parameter.ToString(), CultureInfo.InvariantCulture);

        /// <summary>
        /// Adds the same width back, so converting back undoes Convert.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            (double)value + double.Parse(parameter.ToString(), CultureInfo.InvariantCulture);
    }

    /// <summary>A muted row's text.</summary>
    public class IsMutedToTextConverter : IValueConverter
    {
        /// <summary>
        /// The label is translated on every conversion: true shows "Nyahbisu", false shows "Bisu".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            (bool)value ? App.Translate("Nyahbisu") : App.Translate("Bisu");

        /// <summary>
        /// Only text equal to the current "Nyahbisu" translation reads back as true.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => (string)value == App.Translate("Nyahbisu");
    }

    /// <summary>A muted row is shown faded.</summary>
    public class IsMutedToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (bool)value ? 0.5 : 1.0;

        /// <summary>
        /// Any opacity below 1.0 reads back as muted, not only 0.5.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => (double)value < 1.0;
    }

    /// <summary>A muted row is shown grey.</summary>
    public class IsMutedToBackgroundColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (bool)value ? Color.LightGray : Color.Transparent;

        /// <summary>
        /// Only exactly LightGray reads back as muted.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => (Color)value == Color.LightGray;
    }
}
