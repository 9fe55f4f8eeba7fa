/*
 * Small dialog for editing one numeric dimension. It opens at Location with Dimtext selected and
 * filters typing to a signed decimal in the current culture. On OK it checks the value against
 * MinVal and MaxVal before closing with DialogResult true. A MaxVal of -1 means no upper limit and
 * enables the button that enters the infinity symbol, which OK turns into the text -1.0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Threading;
using System.Globalization;

namespace EVNODOR.Windows.Controls
{
    /// <summary>
    /// DimEditor.xaml 的交互逻辑
    /// </summary>
    public partial class DimEditor : Window
    {
        string dimtext;
        Point locationPt;

        //钢衬厚度值的限定最小值默认为0
        double minval = 0.000;
        //钢衬厚度值的限定最大值默认为-1
        double maxval = -1.000;

        public DimEditor()
        {
            InitializeComponent();
        }

        public string Dimtext
        {
            get => dimtext;
            set => dimtext = value;
        }
        public Point Location
        {
            get => locationPt;
            set => locationPt = value;
        }
        public double MinVal { get => minval; set => minval = value; }//钢衬厚度值的限定最小值
        public double MaxVal { get => maxval; set => maxval = value; }//钢衬厚度值的限定最大值

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Top = locationPt.Y;
            Left = locationPt.X;
            //DimText 是要更改的内容值
            dimtxt.Text = dimtext;

            dimtxt.Focus();
            dimtxt.SelectAll();
            //钢衬厚度允许输入无限范围值
            button3.IsEnabled = IsB3Enabled;
        }

        private void Button1Click(object sender, RoutedEventArgs e)//on cancel close
        {
            this.Close();
        }

        private void Button2Click(object sender, RoutedEventArgs e)//on ok 
        {
            double val; bool ret;
            // Infinity skips the range check entirely and is stored as -1.0.
            if (this.dimtxt.Text == "\u221e" /*无穷大*/)
            {
                val = -1;
                dimtext = "-1.0";
            }
            else
            {
                // Dimtext takes the typed text only when it parses; otherwise it keeps its earlier
                // value and val is 0 for the check below.
                ret = Double.TryParse(dimtxt.Text, out val);
                if (ret)
                    dimtext = dimtxt.Text;
                // The upper bound applies only when MaxVal is positive. Example: MinVal 1, MaxVal
                // 10, input 12 shows the hint with 1.0 and 10.0 and leaves the dialog open.
                if ((this.MaxVal > 0 && (val > this.MaxVal)) || (val < this.MinVal))
                {
                    string maxstr = MaxVal < 0 ? "" : MaxVal.ToString("F1", CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(maxstr))
                        MessageBox.Show(this, string.Format(EVNODOR.ViewModel.Resources.GeneralResource.DimValidValHint,
                                MinVal.ToString("F1", CultureInfo.InvariantCulture), maxstr), "EVNODOR");
                    else
                        MessageBox.Show(this, string.Format(EVNODOR.ViewModel.Resources.GeneralResource.DimMinHint, MinVal.ToString("F1", CultureInfo.InvariantCulture)), "EVNODOR");
                    return;
                }
            }
            this.DialogResult = true;
            this.Close();
        }

        //钢衬厚度按钮事件完成赋无穷大的效果
        private void Button3Click(object sender, RoutedEventArgs e)//on infinial
        {

            this.dimtxt.Text = "\u221e";
        }

        //当钢衬厚度值达到一定限制时可以输入无穷大
        public bool IsB3Enabled
        {
            // True only when MaxVal is within 0.01 of -1, as with the default -1; a MaxVal of 10
            // disables the infinity button.
            get { return Math.Abs(this.MaxVal - (-1.0)) < 0.01; }
        }

        private void Digit_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The check runs on the whole text with the new input appended at the end; a leading
            // infinity symbol is stripped so input after it is judged on its own.
            string temp = ((TextBox)sender).Text + e.Text;

            temp = temp.TrimStart('\u221e' /*无穷大*/);
            var c = System.Globalization.NumberFormatInfo.CurrentInfo;
            var pattern = @"^\s*[";
            pattern += Regex.Escape(c.PositiveSign + c.NegativeSign) + @"]?\s?";
            // Example with a period as separator: 12.5 and -3 match, so the keystroke is accepted;
            // 1.2.3 fails and setting Handled drops it.
            pattern += @"([0-9]+)?[" + Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator + @"]?([0-9]+)?$";


            Regex reg = new Regex(pattern);

            e.Handled = !reg.IsMatch(temp);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Close();
            // Enter runs the same OK path; the null event args are harmless because Button2Click
            // does not read them.
            if (e.Key == Key.Return)
                this.Button2Click(sender, null);
        }
    }
}
