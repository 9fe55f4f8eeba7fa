// Stand-in for Telerik's WPF control library, written from the project's callers: numeric input
// controls with a Value dependency property (no editing template: the stand-in renders nothing).
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Numeric up/down: a nullable Value kept within Minimum..Maximum and rounded when IsInteger.
    /// Minimum and Maximum default to the full double range.
    /// </summary>
    public class RadNumericUpDown : Control
    {
        /// <summary>
        /// Stores nullable numeric values; RadNumericUpDown coerces Value into Minimum..Maximum on
        /// every set, and again whenever a bound or IsInteger changes, while null and NaN pass
        /// through unchanged.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(RadNumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, CoerceValue));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(RadNumericUpDown),
            new FrameworkPropertyMetadata(double.MinValue, OnRangeChanged));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(RadNumericUpDown),
            new FrameworkPropertyMetadata(double.MaxValue, OnRangeChanged));

        public static readonly DependencyProperty IsIntegerProperty = DependencyProperty.Register(
            "IsInteger", typeof(bool), typeof(RadNumericUpDown),
            new FrameworkPropertyMetadata(false, OnRangeChanged));

        public double? Value
        {
            get { return (double?)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        public double Minimum
        {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        public bool IsInteger
        {
            get { return (bool)this.GetValue(IsIntegerProperty); }
            set { this.SetValue(IsIntegerProperty, value); }
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            RadNumericUpDown nud = (RadNumericUpDown)d;
            double? v = (double?)baseValue;
            if (!v.HasValue || double.IsNaN(v.Value))
                return v;
            double x = v.Value;
            if (nud.IsInteger)
                x = Math.Round(x, MidpointRounding.AwayFromZero);
            if (x < nud.Minimum) x = nud.Minimum;
            if (x > nud.Maximum) x = nud.Maximum;
            return x;
        }
    }

    /// <summary>Masked numeric input: a nullable numeric Value.</summary>
    public class RadMaskedNumericInput : Control
    {
        /// <summary>
        /// This control only stores Value: unlike Telerik's masked input, it has no Mask and
        /// neither formats nor parses typed text.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(RadMaskedNumericInput),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public double? Value
        {
            get { return (double?)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }
    }
}
