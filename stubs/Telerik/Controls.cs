// Stand-in for Telerik's WPF control library, written from the project's callers: simple controls as
// plain subclasses of the matching WPF controls, with only the members the code and XAML use.
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    /// <summary>Telerik's button.</summary>
    public class RadButton : Button
    {
    }

    /// <summary>Telerik's toggle button.</summary>
    public class RadToggleButton : ToggleButton
    {
    }

    /// <summary>Telerik's list box.</summary>
    public class RadListBox : ListBox
    {
    }

    /// <summary>Telerik's multi-column combo box; here a plain combo box.</summary>
    public class RadMultiColumnComboBox : ComboBox
    {
    }

    /// <summary>Telerik's progress bar.</summary>
    public class RadProgressBar : ProgressBar
    {
    }

    /// <summary>Telerik's PDF viewer; the stand-in shows nothing.</summary>
    public class RadPdfViewer : Control
    {
    }

    /// <summary>
    /// Shows its content and a busy state. While IsBusy is true the content does not take input.
    /// </summary>
    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(RadBusyIndicator),
            new FrameworkPropertyMetadata(false, OnIsBusyChanged));

        public bool IsBusy
        {
            get { return (bool)this.GetValue(IsBusyProperty); }
            set { this.SetValue(IsBusyProperty, value); }
        }

        private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBusyIndicator bi = (RadBusyIndicator)d;
            UIElement content = bi.Content as UIElement;
            if (content != null)
                content.IsHitTestVisible = !(bool)e.NewValue;
        }
    }

    /// <summary>Enumerates a base list of logical children followed by extra ones.</summary>
    internal static class LogicalChildrenHelper
    {
        public static IEnumerator Append(IEnumerator baseChildren, params object[] extra)
        {
            List<object> all = new List<object>();
            if (baseChildren != null)
                while (baseChildren.MoveNext())
                    all.Add(baseChildren.Current);
            foreach (object o in extra)
                if (o != null && !all.Contains(o))
                    all.Add(o);
            return all.GetEnumerator();
        }
    }
}
