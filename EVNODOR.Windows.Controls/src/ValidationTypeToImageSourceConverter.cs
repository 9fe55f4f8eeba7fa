/*
 * Maps a validation message type to one of three icons and maps an icon back to its type. The
 * icons are loaded once from pack URIs that point into this assembly's Images/ErrorList resources.
 * The static constructor fills the shared static fields before either conversion runs, so all
 * converter instances reuse the same ImageSource objects.
 */
using System;
using EVNODOR.Contracts;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media;

namespace EVNODOR.Windows.Controls
{
    class ValidationTypeToImageSourceConverter : IValueConverter
    {
        private static readonly ImageSource ERROR = null;
        private static readonly ImageSource WARNING = null;
        private static readonly ImageSource NOTE = null;

        /// <summary>
        /// If loading throws, the exception is written to the console and any icon not yet assigned
        /// stays null, so Convert then returns null for that type.
        /// </summary>
        static ValidationTypeToImageSourceConverter()
        {if (ERROR == null || WARNING == null || NOTE == null) 
            try
            {
                ERROR = (ImageSource)new ImageSourceConverter().ConvertFromString("pack://application:,,,/EVNODOR.Windows.Controls;component/Images/ErrorList/delete.png");
                WARNING = (ImageSource)new ImageSourceConverter().ConvertFromString("pack://application:,,,/EVNODOR.Windows.Controls;component/Images/ErrorList/warning.png");
                NOTE = (ImageSource)new ImageSourceConverter().ConvertFromString("pack://application:,,,/EVNODOR.Windows.Controls;component/Images/ErrorList/information.png");
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            EValidationMessageType validationMessageType = (EValidationMessageType)value;
            switch (validationMessageType)
            {
                case EValidationMessageType.Note:
                    return NOTE;
                case EValidationMessageType.Warning:
                    return WARNING;
                // Error and any unlisted value share the error icon.
                default:
                    return ERROR;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Compares by reference against the cached instances, and any other object maps back
            // to Error.
            if (value == NOTE) return EValidationMessageType.Note;
            else if (value == WARNING) return EValidationMessageType.Warning;
            else return EValidationMessageType.Error;
        }

        #endregion
    }
}
