/*
 * Supplies the splash window with its captions, a list of selectable cultures with flag images,
 * and a visibility for the registration form. The constructor fills the list once. It selects the
 * culture saved under Culture/CurrentCulture, or the current culture when nothing is saved, and
 * falls back to the first entry. Start writes the chosen culture's name back to that same setting,
 * so a later run preselects it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using HDFrame.Data;
using HDFrame.Globalization;
using EVNODOR.ViewModel.Resources;
using System.Drawing;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Windows.Media;
using HDFrame.SoftReg;
using System.Windows.Controls;

namespace EVNODOR.ViewModel
{
    public class SplashScreenViewModel : ViewModelBase
    {
        private readonly ObservableCollection<Country> countries = new ObservableCollection<Country>();
        /// <summary>
        /// -1 means nothing is selected; the setter stores only indexes that IsValidIndex accepts
        /// against the current list.
        /// </summary>
        private int selectedCountryIndex = -1;
        /// <summary>
        /// Created once per view model and queried each time FrmRegVisibility is read.
        /// </summary>
        IHDSoftReg softReg = SRFactory.SoftReg("2C2", "Sparta");
        public SplashScreenViewModel()
        {
            InitializeCountries();
        }


        public ObservableCollection<Country> Countries
        {
            get { return countries; }
        }

        public String WindowHeader
        {
            get { return EVNODOR.ViewModel.Resources.SplashScreenResource.DalnonoProgramName; }
        }
        public String WindowHeader2
        {
            get { return "Dalnono HUC Universal Connection"; }
        }

        public String StartDescription
        {
            get { return EVNODOR.ViewModel.Resources.SplashScreenResource.Start; }
        }


        public int SelectedCountryIndex
        {
            get
            {
                return selectedCountryIndex;
            }
            set
            {
                // Invalid indexes and repeats of the current value are ignored, so no change
                // notification fires for them.
                if (IsValidIndex(value, countries.Count) && value != selectedCountryIndex)
                {
                    selectedCountryIndex = value;
                    firePropertyChangedEvent("SelectedCountryIndex");
                }
            }
        }

        public Visibility FrmRegVisibility { 
            get {
                // Visible when registration is not OK or RemainingTerm is below 30, e.g. 29 shows
                // the form and 30 hides it.
                if (!softReg.IsOk || softReg.RemainingTerm < 30) return Visibility.Visible;
                else return Visibility.Hidden;
            }
        }
        private void InitializeCountries()
        {
            //
            // 获取缺省语言支持列表
            //
            HDFrame.Globalization.LanguageCollector newlang = new LanguageCollector();
            Int32 nDefault = 0;
            CultureInfoDisplayItem[] cdis = newlang.GetLanguages(LanguageCollector.LanguageNameDisplay.DisplayNameWithTranslations, out nDefault);
            string currentName = System.Globalization.CultureInfo.CurrentCulture.Name;
            int preferedCountry = -1;
            // An empty value means no saved choice, and matching then uses the current culture
            // name instead.
            string cfgCulture = HDFrame.Setting.GetValue<string>("Culture", "CurrentCulture", "");

            ImageSource myImage = null;
            if (cdis.Length > 0)
            {
                //
                // 检查所取语言表，region and lang
                //
                int itemIdx = -1;
                for (int i = 0; i <= cdis.Length - 1; i++)
                {
                    // Only names of two word characters, a hyphen and two uppercase letters, such
                    // as de-DE, are listed. itemIdx counts only these entries, so it is the
                    // entry's index in countries, not in cdis.
                    if (Regex.IsMatch(cdis[i].CultureInfo.Name, @"^\w\w-\p{Lu}\p{Lu}$"))
                    {
                        itemIdx += 1;
                        myImage = LoadBitmap((Bitmap)newlang.GetNationalFlag(cdis[i].CultureInfo));
                        // A missing flag is replaced by a blank white 16x16 image so every listed
                        // entry has an image.
                        if (myImage == null)
                        {
                            Bitmap bm = new Bitmap(16, 16);
                            Graphics g = Graphics.FromImage(bm);
                            g.Clear(System.Drawing.Color.White);
                            myImage = LoadBitmap(bm);
                        }
                        this.countries.Add(new Country(cdis[i].CultureInfo
                            , cdis[i].DisplayName, myImage));
                        // A saved culture takes precedence and the current culture is compared
                        // only when nothing is saved. A saved name absent from the list leaves
                        // preferedCountry at -1.
                        if (cfgCulture.Length > 0)
                        {
                            if (cdis[i].CultureInfo.Name == cfgCulture)
                                preferedCountry = itemIdx;
                        }
                        else
                        {
                            if (cdis[i].CultureInfo.Name == currentName)
                                preferedCountry = itemIdx;
                        }
                    }
                }
            }
            else
            {
                // When no languages are returned, the list holds only the thread's culture under
                // its native name, and that entry is selected.
                myImage = LoadBitmap((Bitmap)newlang.GetNationalFlag(System.Threading.Thread.CurrentThread.CurrentCulture));
                if (myImage == null)
                {
                    Bitmap bm = new Bitmap(16, 16);
                    Graphics g = Graphics.FromImage(bm);
                    g.Clear(System.Drawing.Color.White);
                    myImage = LoadBitmap(bm);
                }
                this.countries.Add(new Country(Thread.CurrentThread.CurrentCulture
                    , Thread.CurrentThread.CurrentCulture.NativeName, myImage));
                preferedCountry = 0;
            }
            // Without a match the first entry is chosen; an empty list leaves the index at -1.
            if (preferedCountry > -1)
            {
                SelectedCountryIndex = preferedCountry;
            }
            else
            {
                if (countries.Count > 0)
                    SelectedCountryIndex = 0;
            }
        }

        /// <summary>
        /// Converts a GDI+ bitmap to a WPF BitmapSource through its HBITMAP. A null input gives
        /// null, which callers use to detect a missing flag.
        /// </summary>
        private static BitmapSource LoadBitmap(Bitmap source)
        {
            if (source != null)
            return Imaging.CreateBitmapSourceFromHBitmap(
                source.GetHbitmap(),
                IntPtr.Zero,
                Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            else return null;
        }

        /// <summary>
        /// Returns true only when the selection is valid and its CultureInfo is non-null. It saves
        /// the culture name to the setting and does not change the running culture.
        /// </summary>
        public bool Start()
        {
            //
            // save language config
            //
            if (IsValidIndex(SelectedCountryIndex, countries.Count))
            {
                System.Globalization.CultureInfo newcultureInfo = (System.Globalization.CultureInfo)countries[selectedCountryIndex].CultureInfo;
                if (newcultureInfo != null)
                {
                    HDFrame.Setting.SetValue("Culture", "CurrentCulture", newcultureInfo.Name);
                    return true;
                }
            }
            return false;
        }

    }
}
