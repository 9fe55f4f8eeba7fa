/*
 * Converts between bool and Visibility for WPF bindings in either direction. Inverted swaps which
 * side holds the bool, and Not flips the bool on both paths by XOR, so that true hides instead of
 * shows.
 */
using System.Windows;
using System.Windows.Data;
using System;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Globalization;
using System.Resources;

namespace EVNODOR.Windows.Controls
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// When true, Convert expects a Visibility and ConvertBack expects a bool, which reverses
        /// the usual direction.
        /// </summary>
        public bool Inverted
        {
            get { return m_inverted; }
            set { m_inverted = value; }
        }

        private bool m_inverted = false;

        public BooleanToVisibilityConverter()
        {

        }

        public bool Not
        {
            get { return m_not; }
            set { m_not = value; }
        }
        private bool m_not = false;

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Inverted ? VisibilityToBool(value) : BoolToVisibility(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Inverted ? BoolToVisibility(value) : VisibilityToBool(value);
        }

        #endregion

        private object VisibilityToBool(object value)
        {
            if (!(value is Visibility))
                return DependencyProperty.UnsetValue;
            // Hidden and Collapsed both count as not visible, so with Not set, Visible yields
            // false and Hidden yields true.
            return (Visibility)value == Visibility.Visible ^ this.Not;
        }

        private object BoolToVisibility(object value)
        {
            if (!(value is bool))
                return DependencyProperty.UnsetValue;
            // Example: true with Not set gives true ^ true = false, which maps to Collapsed.
            return (bool)value ^ this.Not ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
