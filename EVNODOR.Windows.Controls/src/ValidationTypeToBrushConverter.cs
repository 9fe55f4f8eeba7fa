/*
 * Maps a validation message type to a brush for binding: warnings are blue, errors are red, and
 * any other value is black.
 */
using System;
using EVNODOR.Contracts;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;

namespace EVNODOR.Windows.Controls
{
    class ValidationTypeToBrushConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value is unboxed directly, so a null value makes this cast throw.
            EValidationMessageType validationMessageType = (EValidationMessageType)value;
            switch (validationMessageType)
            {
                default:
                    return Brushes.Black;
                case EValidationMessageType.Warning:
                    return Brushes.Blue;
                case EValidationMessageType.Error:
                    return Brushes.Red;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Compares by reference against the shared Brushes instances: Red becomes Error,
            // Yellow becomes Warning, and anything else becomes Note.
            if (value == Brushes.Red) return EValidationMessageType.Error;
            else if (value == Brushes.Yellow) return EValidationMessageType.Warning;
            else return EValidationMessageType.Note;
        }

        #endregion 
    }
}
