/*
 * Loads, shows and stores the dimensions of one DSTV connection for a dialog that binds to these
 * properties. The constructor reads the XML file Data\DSTV.dat from the program folder and looks
 * up the record named after the current position's designation. It fills Dstv from that record, or
 * from the position's screw and profile data when there is none, then reads beam section sizes
 * from the embedded Profil.dat. For the RSIS, RSIS2 and RSIW types it overwrites the layout with
 * fixed values per screw size. Each setter raises CanConfigSaved, which reruns IsInputValid;
 * setting Id reloads a record, and SaveConfig and AddConfig write the in-memory tree back to the
 * same file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.XPath;
using System.Xml.Linq;
using EVNODOR.Contracts;
using EVNODOR.Services;
using EVNODOR.ViewModel.Resources;

namespace EVNODOR.ViewModel
{
    public class DSTVWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing text for ValidHint; IsInputValid rewrites it on every call, so it always
        /// reflects the last check.
        /// </summary>
        string sHint = "";
        /// <summary>
        /// Tolerance for the sum checks in IsInputValid: a total may differ from its target by up
        /// to 0.5 and still count as matching.
        /// </summary>
        double EPSILON = 0.5;
        IDSTVDimension dstv { get; set; }
        /// <summary>
        /// Whole XML tree of DSTV.dat, loaded once in the constructor; the Id setter, SaveConfig
        /// and AddConfig all read and change this same tree, so edits from one are seen by the
        /// others.
        /// </summary>
        XElement dstv_data { get; set; }
        /// <summary>
        /// Full path of DSTV.dat, built in the constructor; it stays null if the constructor fails
        /// before it is set.
        /// </summary>
        string dstvfile { get; set; }
        /// <summary>
        /// Name of the group element holding the record, e.g. designation "IH_1.1_..." gives
        /// Substring "IH_1.1" and, after removing index 2, "IH1.1"; DSTVImage and the save methods
        /// depend on it.
        /// </summary>
        string dstvType { get; set; }
        /// <summary>
        /// True when the record may be edited and saved; it gates CanConfigSaved, CancelLabel and
        /// the W3/E4 edit flags.
        /// </summary>
        bool isUserDef { get; set; }
        public DSTVWindowViewModel()
        {
            // Dstv is taken from the position results, so the values filled below are written into
            // that object.
            Dstv = Position.ResultsHSCB.DSTV;
            // Numbers in the XML use a fixed format, so parsing runs under InvariantCulture; the
            // previous culture is restored on both the normal and the exception path.
            CultureInfo previousUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                // Spaces become underscores because XML element names cannot contain spaces;
                // DSTVCode turns them back for display.
                string dstvName = Position.HUC.DstvBez.Replace(' ', '_');
                // A designation shorter than six characters makes Substring throw; the catch then
                // restores the culture and every later step of the constructor is skipped.
                dstvType = dstvName.Substring(0, 6);
                dstvType = dstvType.Remove(2, 1);
                var xPath = @"./" + dstvType;
                // A trailing backslash is added only when missing, so the data path is joined
                // correctly either way.
                dstvfile = AppDomain.CurrentDomain.BaseDirectory.Trim();
                if (!(dstvfile[dstvfile.Length - 1] == '\\'))
                    dstvfile += "\\";
                dstvfile += @"Data\DSTV.dat";
                // A missing or unreadable file throws here, which ends the constructor through the
                // catch and leaves dstv_data null.
                dstv_data = XElement.Load(dstvfile);
                if (dstv_data == null)
                {
                    dstv_data = new XElement("dataroot");
                }
                // The group is created in memory when absent, so later lookups and saves always
                // have a parent element; it reaches the file only when a save runs.
                var settingData = dstv_data.XPathSelectElement(xPath);
                if (settingData == null)
                {
                    settingData = new XElement(dstvType);
                    dstv_data.Add(settingData);
                }
                var item = settingData.XPathSelectElement(dstvName);

                // No stored record: start from a cleared Dstv with the screw and profile data of
                // the position, AF 0, and mark it user-defined so it can be edited and saved.
                if (item == null)
                {
                    Dstv.Clear();
                    Dstv.ConnectionName = Position.HUC.DstvBez;
                    Dstv.M = Position.HUC.ScrewM;
                    Dstv.row = Position.HUC.ScrewRow;
                    Dstv.col = Position.HUC.ScrewCol;
                    // Builds e.g. "IPE 200" from series "IPE" and height 200; the Id setter later
                    // splits this name at the space.
                    Dstv.ProfilName = Position.HUC.ProfilReihe + " " + Position.HUC.ProfilHeight.ToString();
                    Dstv.SchraubenG = Position.HUC.ScrewClass;
                    AF = 0;
                    isUserDef = true;
				}
                else
                {
                    // Stored record: each child is copied; a missing element yields a null Value,
                    // and Convert turns null into 0 for numbers and false for UserDef.
                    Dstv.ConnectionName = item.Name.ToString();
                    Dstv.w1 = Convert.ToDouble(item.Element("W1")?.Value);
                    Dstv.w2 = Convert.ToDouble(item.Element("W2")?.Value);
                    Dstv.w3 = Convert.ToDouble(item.Element("W3")?.Value);
                    Dstv.e1 = Convert.ToDouble(item.Element("E1")?.Value);
                    Dstv.e2 = Convert.ToDouble(item.Element("E2")?.Value);
                    Dstv.e3 = Convert.ToDouble(item.Element("E3")?.Value);
                    Dstv.e4 = Convert.ToDouble(item.Element("E4")?.Value);
                    Dstv.u1 = Convert.ToDouble(item.Element("U1")?.Value);
                    Dstv.u2 = Convert.ToDouble(item.Element("U2")?.Value);
                    AF = Convert.ToInt32(item.Element("af")?.Value);
                    Dstv.Bc = Convert.ToDouble(item.Element("StirnplatteB")?.Value);
                    Dstv.Hc = Convert.ToDouble(item.Element("StirnplatteH")?.Value);
                    Dstv.Tc = Convert.ToDouble(item.Element("StirnplatteT")?.Value);
                    Dstv.M = Convert.ToInt32(item.Element("SchraubenD")?.Value);
                    Dstv.row = Convert.ToInt32(item.Element("Row")?.Value);
                    Dstv.col = Convert.ToInt32(item.Element("Col")?.Value);
                    Dstv.ProfilName= item.Element("I-Profil")?.Value;
                    isUserDef = Convert.ToBoolean(item.Element("UserDef")?.Value);
                    // Writes the backing field directly, so the reload in the Id setter does not
                    // run here.
                    id = Convert.ToInt32(item.Element("Id")?.Value);
                }

                // Section sizes come from the embedded Profil.dat at path
                // "./series/series+height", e.g. "./IPE/IPE200"; when no element matches, ht, bt,
                // tw, tf and rt keep their previous values.
                using (Stream stream = EVNODOR.DataSet.DataSet.GetStream("Profil.dat"))
                {
                    XElement data = XElement.Load(stream);
                    var data2 = data.XPathSelectElement("./" + Position.HUC.ProfilReihe + "/" + Position.HUC.ProfilReihe+ Position.HUC.ProfilHeight.ToString());
                    if (data2 != null)
                    {
                        Dstv.ht = Convert.ToDouble(data2.Element("h")?.Value);
                        Dstv.bt = Convert.ToDouble(data2.Element("b")?.Value);
                        Dstv.tw = Convert.ToDouble(data2.Element("tw")?.Value);
                        Dstv.tf = Convert.ToDouble(data2.Element("tf")?.Value);
                        Dstv.rt= Convert.ToDouble(data2.Element("r")?.Value);
                    }
                }

                // For RSIS and RSIS2 the layout is always recomputed from the position's screws,
                // whatever a stored record held.
                if (Position.HUC.DstvTyp == EDSTVTyp.RSIS ||
                    Position.HUC.DstvTyp == EDSTVTyp.RSIS2)
                {
                    Dstv.M = Position.HUC.ScrewM;
                    Dstv.row = Position.HUC.ScrewRow;
                    Dstv.col = Position.HUC.ScrewCol;
                    // A designation containing 'H' selects the larger edge distance e1 and pitch
                    // e2 in each screw case below.
                    bool isP3 = Position.HUC.DstvBez.Contains('H');
                    Dstv.w1 = Position.HUC.ScrewW;
                    // Only M16, M20 and M24 are handled; any other size leaves w2, w3, e1, e2 and
                    // Tc at their previous values.
                    switch (Dstv.M)
                    {
                        case 16:
                            Dstv.w2 = 30;
                            Dstv.w3 = 0;
                            Dstv.e1 = isP3 ? 50 : 35;
                            Dstv.e2 = isP3 ? 100 : 50;
                            Dstv.Tc = 10;
                            break;
                        case 20:
                            Dstv.w2 = 70;
                            Dstv.w3 = 0;
                            Dstv.e1 = isP3 ? 60 : 40;
                            Dstv.e2 = isP3 ? 120 : 70;
                            Dstv.Tc = 10;
                            break;
                        case 24:
                            Dstv.w2 = 50;
                            Dstv.w3 = 0;
                            Dstv.e1 = isP3 ? 75 : 50;
                            Dstv.e2 = isP3 ? 150 : 80;
                            Dstv.Tc = 12;
                            break;
                    }
                    // Example M20, w1 = 100, row 3, no 'H': Bc = 100 + 2*70 = 240 and Hc = 40 +
                    // 2*70 + 40 = 220.
                    Dstv.Bc = Dstv.w1 + 2 * Dstv.w2;
                    Dstv.Hc = Dstv.e1 + (Dstv.row - 1) * Dstv.e2 + Dstv.e1;
                    // When DstvTyp compares at or below RSIS the plate is centred on the beam
                    // height, so u1 = u2 = |ht - Hc| / 2; otherwise u2 is fixed at 5 and u1 takes
                    // the rest. With ht 300 and Hc 220 that gives 40/40, or 75/5.
                    Dstv.u1 = (Position.HUC.DstvTyp <= EDSTVTyp.RSIS) ? System.Math.Abs((Dstv.ht - Dstv.Hc) / 2) : System.Math.Abs(Dstv.ht - Dstv.Hc) - 5;
                    Dstv.u2 = (Position.HUC.DstvTyp <= EDSTVTyp.RSIS) ? System.Math.Abs((Dstv.ht - Dstv.Hc) / 2) : 5;
                    isUserDef = false;
                    // Switching dstvType to "IS" or "IS2" is what makes DSTVImage pick the
                    // matching picture.
                    dstvType = (Position.HUC.DstvTyp == EDSTVTyp.RSIS) ? "IS" : "IS2";
                }
                else if (Position.HUC.DstvTyp == EDSTVTyp.RSIW)
                {
                    // Angle connection: the two leg sizes and the thickness only feed the Winkel
                    // text and Bc; they keep the defaults 100, 100 and 10 when the screw size is
                    // not handled below.
                    bool isP3 = Position.HUC.DstvBez.Contains('H');
                    Dstv.M = Position.HUC.ScrewM;
                    Dstv.row = Position.HUC.ScrewRow;
                    Dstv.col = Position.HUC.ScrewCol;
                    double rightAngle = 100;
                    double leftAngle = 100;
                    double th = 10;
                    switch(Dstv.M)
                    {
                        case 16:
                            Dstv.w1 = 50;
                            Dstv.w2 = 60;
                            Dstv.w3 = 50;
                            Dstv.e1 = isP3 ? 50 : 35;
                            Dstv.e2 = isP3 ? 100 : 50;
                            leftAngle = Dstv.col == 1 ? 90 : 75;
                            rightAngle = Dstv.col == 1 ? 90 : 150;
                            th = 9;
                            break;

                        case 20:
                            Dstv.w1 = 60;
                            Dstv.w2 = 70;
                            Dstv.w3 = 60;
                            Dstv.e1 = isP3 ? 60 : 40;
                            Dstv.e2 = isP3 ? 120 : 70;
                            leftAngle = Dstv.col == 1 ? 100 : 90;
                            rightAngle = Dstv.col == 1 ? 100 : 180;
                            th = isP3 ? 12 : 10;
                            break;
                        case 24:
                            Dstv.w1 = 70;
                            Dstv.w2 = 80;
                            Dstv.w3 = 60;
                            Dstv.e1 = isP3 ? 75 : 50;
                            Dstv.e2 = isP3 ? 150 : 80;
                            leftAngle = Dstv.col == 1 ? 120 : 100;
                            rightAngle = Dstv.col == 1 ? 120 : 200;
                            th = 12;
                            break;
                    }
                    // Equal legs use the short form. Example M16, one column, no 'H', two rows:
                    // legs 90 and 90, th 9, length 35 + 50 + 35, giving "L 90 x 9 - 120".
                    if (System.Math.Abs(rightAngle - leftAngle) < 0.1)
                        Winkel = string.Format("L {0:F0} x {1:F0} - {2:F0}", rightAngle, th, Dstv.e1 + (Dstv.row - 1) * Dstv.e2 + Dstv.e1); 
                    else
                        Winkel = string.Format("L {0:F0} x {1:F0} x {2:F0} - {3:F0}", rightAngle, leftAngle, th, Dstv.e1 + (Dstv.row - 1) * Dstv.e2 + Dstv.e1);
                    // Uses the web thickness tw read from Profil.dat above, so the profile read
                    // must come before this step.
                    Dstv.Bc = 2 * leftAngle + Dstv.tw;
                    Dstv.Hc = Dstv.e1 + (Dstv.row - 1) * Dstv.e2 + Dstv.e1;
                    // The plate thickness for this type is taken from the position geometry in
                    // millimetres.
                    Dstv.Tc = Position.Geometry.TP[HDFrame.Measurement.Linear.mm];
                    Dstv.u1 = 0;
                    isUserDef = false;
                    dstvType = "IW";
                }
                System.Threading.Thread.CurrentThread.CurrentCulture = previousUICulture;
            }
            catch (Exception)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = previousUICulture;
            }
        }
         public IDSTVDimension Dstv
         {
             get
             {
                 return dstv;
             }
             set
             {
                 dstv = value;
             }
         }

        public string DSTVTitle
        {
            get
            {
                return "DSTV Anschlussdetails";
            }
        }
        /// <summary>
        /// Chooses the picture from dstvType; any value not listed gives an empty path.
        /// </summary>
        public string DSTVImage
        {
            get
            {
                switch (dstvType)
                {
                    case "IH1.1":
                        return "/EVNODOR.Windows.Controls;component/Images/IH1_450.png";
                    case "IH2.1":
                        return "/EVNODOR.Windows.Controls;component/Images/IH2_450.png";
                    case "IH3.1":
                        return "/EVNODOR.Windows.Controls;component/Images/IH3_450.png";
                    case "IH4.1":
                        return "/EVNODOR.Windows.Controls;component/Images/IH4_450.png";
                    case "IS":
                        return "/EVNODOR.Windows.Controls;component/Images/IS1_450.png";
                    case "IS2":
                        return "/EVNODOR.Windows.Controls;component/Images/IS2_450.png";
                    case "IW":
                        return "/EVNODOR.Windows.Controls;component/Images/IW_450.png";
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// Turns the stored element name back into the shown code; all Is...Connection checks test
        /// its prefix.
        /// </summary>
        public string DSTVCode
        {
            get
            {
                return Dstv.ConnectionName.Replace('_', ' ');
            }
        }
        public string DSTVCodeID
        {
            get
            {
                return Dstv.ConnectionName.Replace('_', ' ') + string.Format(" (id = {0})", Id);
            }
         }
        /// <summary>
        /// Checked in the order IH, IS, IW; a code with none of these prefixes gets an empty label.
        /// </summary>
        public string DSTVLabel
        {
            get
            {
                if( this.IsIHConnection)
                    return "Momententragfähiger Sitrnplattanschluss";
                else if (this.IsISConnection)
                    return "Gelenkige Stirnplattenanschluss";
                else if (this.IsIWConnection)
                    return "Gelenkige Winkelanschluss";
                else
                    return "";
            }
        }

        public string ProfilLabel
        {
            get
            {
                return "Trägerprofil";
            }
        }

        public string BeamProfilName
        {
             get
             {
                return string.Format("{0} (H:{1}mm, B:{2}mm)", Dstv.ProfilName, Dstv.ht, Dstv.bt);               
             }
        }
        public string ScrewLabel
        {
            get
            {
                return "Schrauben";
            }
        }
        /// <summary>
        /// Angle connections count two bolts per row whatever col holds; the others count row *
        /// col, e.g. 3 rows and 2 columns give "6 x M 20".
        /// </summary>
        public string ScrewName
        {
            get
            {
                if(this.IsIWConnection)
                {
                    return string.Format("{0} x M {1}" , Dstv.row*2, Dstv.M);
                }
                else
                    return string.Format("{0} x M {1}", Dstv.row * Dstv.col, Dstv.M);
            }
        }
        string winkel;
        public string FacePlateLabel
        {
            get
            {
                return IsIWConnection ? GeneralResource.RSPosPlateSize + " [mm]" : GeneralResource.RSFacePlateSize + " [mm]";
            }
        }
        public string LochBildLabel
        {
            get
            {
                return "Lochbild [mm]";
            }
        }
        /// <summary>
        /// For angle connections the getter shows the stored Bc plus 10, while the setter stores
        /// the given value unchanged; IsInputValid and SaveConfig use the shown value.
        /// </summary>
        public double BC
        {
            get
            {
                return IsIWConnection ? Dstv.Bc + 10 : Dstv.Bc;
            }
            set
            {
                Dstv.Bc = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }
        public double HC
        {
            get
            {
                return IsIWConnection ? Dstv.Hc + 10 : Dstv.Hc;
            }
            set
            {
                Dstv.Hc = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }
        /// <summary>
        /// Angle connections always show 3, whatever Tc holds.
        /// </summary>
        public double TC
        {
            get
            {
                return IsIWConnection ? 3 : Dstv.Tc;
            }
            set
            {
                Dstv.Tc = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }
        public double U1
        {
            get
            {
                 return Dstv.u1;
            }
            set
            {
                 Dstv.u1 = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }
        public double U2
        {
            get
            {
                return Dstv.u2;
            }
            set
            {
                Dstv.u2 = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }

        public double E1
        {
            get
            {
                 return Dstv.e1;
            }
            set
            {
                 Dstv.e1 = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }
        public double E2
        {
            get
            {
                return Dstv.e2;
            }
            set
            {
                Dstv.e2 = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }

        /// <summary>
        /// Only IH connections show their own e3; the others show e1, while the setter always
        /// writes e3.
        /// </summary>
        public double E3
        {
            get
            {
                return IsIHConnection ? Dstv.e3 : Dstv.e1;
            }
                
            set
            {
                Dstv.e3 = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }
        public double E4
        {
            get
            {
                return Dstv.e4;
            }
            set
            {
                Dstv.e4 = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }
        /// <summary>
        /// For angle connections the shown gauge spans both legs: 2 * w1 + tw, e.g. w1 50 and tw 6
        /// give 106.
        /// </summary>
        public double W1
        {
            get
            {
                return IsIWConnection ? Dstv.w1 * 2 + Dstv.tw : Dstv.w1;
            }
            set
            {
                Dstv.w1 = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }
        /// <summary>
        /// For angle connections W2 is derived, not stored: (Bc - W1) / 2. With M16, one column and
        /// tw 6: Bc = 2*90 + 6 = 186, W1 = 106, so W2 = 40.
        /// </summary>
        public double W2
        {
            get
            {
                return IsIWConnection ? (Dstv.Bc - W1) / 2 : Dstv.w2;
            }
            set
            {
                Dstv.w2 = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }
        public double W3
        {
            get
            {
                return Dstv.w3;
            }
            set
            {
                Dstv.w3 = value;
                firePropertyChangedEvent("CanConfigSaved");
            }
        }

        public string SaveLabel
        {
            get
            {
                return MenuResource.FileMenuSave;
            }
        }
        /// <summary>
        /// A user-defined record offers cancel; a fixed one only offers "OK".
        /// </summary>
        public string CancelLabel
        {
            get
            {
                return IsUserDef ? GeneralResource.Label_Cancel : "OK";
            }
        }
        public string WinkelLabel
        {
            get
            {
                return "Winkelprofil";
            }
        }
        public string Winkel
        {
            get
            {
                return winkel;
            }
            set
            {
                winkel = value;
            }
        }
        public Visibility WinkelVis
        {
            get
            {
                return IsIWConnection ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public Visibility UWEVis
        {
            get
            {
                return IsIHConnection ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Shown only for ids from 1 to 859 and only while the plus service reports enabled;
        /// SaveConfig uses the same test for the user stamp.
        /// </summary>
        public Visibility EditStandardVis
        {
            get
            {
                return ((Id > 0 && Id < 860) && IsPlusVersionEnabled)?  Visibility.Visible : Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Name typed for a new record; AddConfig reads the profile and bolt size from fixed
        /// character positions of it.
        /// </summary>
        string newName;
        public string NewName
        {
            get
            {
                return newName;
            }
            set
            {
                newName = value;
            }
        }
        int id;
        public int Id
        {
            get
            {
                return id;
            }
            // The setter reloads the record with this id and refreshes every bound value, and
            // AddConfig's Id++ runs it as well.
            set
            { 
                id = value;
                // Searches every descendant whose name contains "IH_" and whose Id child equals
                // the new value; two matches make SingleOrDefault throw here, outside the try, so
                // the exception leaves the setter.
                var item = dstv_data.Elements().Descendants().Where(x=>(x.Name.LocalName.Contains("IH_") && x.Element("Id")?.Value == id.ToString())).SingleOrDefault();
                firePropertyChangedEvent("Id");
                // Culture handling matches the constructor: parse under InvariantCulture and
                // restore on both paths.
                CultureInfo previousUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                try
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                    // With no match, item is null and this line throws; the catch restores the
                    // culture and Dstv keeps the previous record, although "Id" was already
                    // notified.
                    Dstv.ConnectionName = item.Name.ToString();
                    Dstv.w1 = Convert.ToDouble(item.Element("W1")?.Value);
                    Dstv.w2 = Convert.ToDouble(item.Element("W2")?.Value);
                    Dstv.w3 = Convert.ToDouble(item.Element("W3")?.Value);
                    Dstv.e1 = Convert.ToDouble(item.Element("E1")?.Value);
                    Dstv.e2 = Convert.ToDouble(item.Element("E2")?.Value);
                    Dstv.e3 = Convert.ToDouble(item.Element("E3")?.Value);
                    Dstv.e4 = Convert.ToDouble(item.Element("E4")?.Value);
                    Dstv.u1 = Convert.ToDouble(item.Element("U1")?.Value);
                    Dstv.u2 = Convert.ToDouble(item.Element("U2")?.Value);
                    AF = Convert.ToInt32(item.Element("af")?.Value);
                    Dstv.Bc = Convert.ToDouble(item.Element("StirnplatteB")?.Value);
                    Dstv.Hc = Convert.ToDouble(item.Element("StirnplatteH")?.Value);
                    Dstv.Tc = Convert.ToDouble(item.Element("StirnplatteT")?.Value);
                    Dstv.M = Convert.ToInt32(item.Element("SchraubenD")?.Value);
                    Dstv.row = Convert.ToInt32(item.Element("Row")?.Value);
                    Dstv.col = Convert.ToInt32(item.Element("Col")?.Value);
                    Dstv.ProfilName = item.Element("I-Profil")?.Value;
                    isUserDef = Convert.ToBoolean(item.Element("UserDef")?.Value);

                    using (Stream stream = EVNODOR.DataSet.DataSet.GetStream("Profil.dat"))
                    {
                        // Splits the profile name at its first space, "IPE 200" giving group "IPE"
                        // and element "IPE200"; a name without a space makes Substring throw into
                        // the catch.
                        var idx = Dstv.ProfilName.IndexOf(' ');
                        XElement data = XElement.Load(stream);
                        var data2 = data.XPathSelectElement("./" + Dstv.ProfilName.Substring(0, idx) + "/" + Dstv.ProfilName.Replace(" ", ""));
                        if (data2 != null)
                        {
                            Dstv.ht = Convert.ToDouble(data2.Element("h")?.Value);
                            Dstv.bt = Convert.ToDouble(data2.Element("b")?.Value);
                            Dstv.tw = Convert.ToDouble(data2.Element("tw")?.Value);
                            Dstv.tf = Convert.ToDouble(data2.Element("tf")?.Value);
                            Dstv.rt = Convert.ToDouble(data2.Element("r")?.Value);
                        }
                    }
                    // dstvType is rebuilt from the loaded name so DSTVImage and the save methods
                    // use the group of this record.
                    dstvType = Dstv.ConnectionName.Substring(0, 6);
                    dstvType = dstvType.Remove(2, 1);
                    // Every property derived from Dstv is notified so the bound view shows the
                    // newly loaded record.
                    firePropertyChangedEvent("BC");
                    firePropertyChangedEvent("HC");
                    firePropertyChangedEvent("TC");
                    firePropertyChangedEvent("W1");
                    firePropertyChangedEvent("W2");
                    firePropertyChangedEvent("W3");
                    firePropertyChangedEvent("E1");
                    firePropertyChangedEvent("E2");
                    firePropertyChangedEvent("E3");
                    firePropertyChangedEvent("E4");
                    firePropertyChangedEvent("U1");
                    firePropertyChangedEvent("U2");
                    firePropertyChangedEvent("AF");
                    firePropertyChangedEvent("DSTVLabel");
                    firePropertyChangedEvent("DSTVImage");
                    firePropertyChangedEvent("DSTVCode");
                    firePropertyChangedEvent("BeamProfilName");
                    firePropertyChangedEvent("ScrewName");
                    firePropertyChangedEvent("IsUserDef");
                    firePropertyChangedEvent("IsW3Enabled");
                    firePropertyChangedEvent("IsE4Enabled");
                    firePropertyChangedEvent("CanConfigSaved");
                    System.Threading.Thread.CurrentThread.CurrentCulture = previousUICulture;
                }
                catch (Exception)
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = previousUICulture;
                }
            }
        }
        public bool IsUserDef
        {
            get
            {
                return isUserDef;
            }
        }
        /// <summary>
        /// W3 is editable only for user-defined IH 2 and IH 4 codes.
        /// </summary>
        public bool IsW3Enabled
        {
            get
            {
                return (((DSTVCode.StartsWith("IH 2") || DSTVCode.StartsWith("IH 4"))) && isUserDef);
            }
        }
        /// <summary>
        /// E4 is editable only for user-defined IH 3 and IH 4 codes.
        /// </summary>
        public bool IsE4Enabled
        {
            get
            {
                return (((DSTVCode.StartsWith("IH 3") || DSTVCode.StartsWith("IH 4"))) && isUserDef);
            }
        }
        public bool IsIWConnection
        {
            get
            {
                return DSTVCode.StartsWith("IW");
            }
        }
        public bool IsISConnection
        {
            get
            {
                return DSTVCode.StartsWith("IS");
            }
        }
        public bool IsIHConnection
        {
            get
            {
                return DSTVCode.StartsWith("IH");
            }
        }
        /// <summary>
        /// The service is looked up on every read; when none is registered the answer is false.
        /// </summary>
        public bool IsPlusVersionEnabled
        {
            get 
			{ 
				var service = ApplicationServices.getService<IPlusService>();
				return service != null ? service.Enabled : false; 
			}
        }
        /// <summary>
        /// Reading this runs IsInputValid, which also rewrites ValidHint, so each check refreshes
        /// the shown hint.
        /// </summary>
        public bool CanConfigSaved
        {
            get
            {
                return (IsUserDef && IsInputValid());
            }
        }
        public string ValidHint
        {
            get
            {
                return sHint;
            }
            set
            {
                sHint = value;
                firePropertyChangedEvent("ValidHint");
            }
        }
        /// <summary>
        /// Runs every check without stopping at the first failure and uses the shown properties, so
        /// the angle adjustments of BC, W1, W2, TC and E3 take part. Example BC 240 with W1 100, W2
        /// 70, W3 0: 100 + 140 = 240 passes.
        /// </summary>
        public bool IsInputValid()
        {
            bool isValid=true;
            if (System.Math.Abs(BC - (W1 + 2 * W2+2*W3)) > EPSILON)
                isValid = false;
            if (System.Math.Abs(HC - (E1 + E2 + E3 + E4)) > EPSILON)
                isValid = false;
            // Plate height must equal the beam height plus both overhangs, e.g. ht 300 with U1 =
            // U2 = 40 needs HC 380.
            if (System.Math.Abs(HC - (U1 + U2 +  Dstv.ht)) > EPSILON)
                isValid = false;
            // The bolt layout must be at least as wide as the flange, and the inner gauge W1 no
            // wider than the flange.
            if (Dstv.bt > W1 + 2 * W2 + 2 * W3 || W1 > Dstv.bt)
                isValid = false;
            // The flange thickness plus the top overhang must fit within the first edge distance;
            // the next check does the same at the bottom.
            if (U1 + Dstv.tf > E1)
                isValid = false;
            if (U2 + Dstv.tf > E4 + E3)
                isValid = false;
            if (HC < U1 + E2 + U2)
                isValid = false;
            if(U1 > E1)
                isValid = false;
            // The remaining checks apply only to the named DstvTyp values and compare the bottom
            // overhang with the lower edge distances.
            if ((Position.HUC.DstvTyp == EDSTVTyp.RSWithoutCuberiteHolesBF )&& U2 > E3)
                isValid = false;
            if ((Position.HUC.DstvTyp == EDSTVTyp.RSWithHolesBF) && U2 > E3)
                isValid = false;
            if ((Position.HUC.DstvTyp == EDSTVTyp.RSWithRefptHolesBF) && U2 < E4)
                isValid = false;
            if ((Position.HUC.DstvTyp == EDSTVTyp.RSWithHolesRefptBF) && U2 < E4)
                isValid = false;
            if((Position.HUC.DstvTyp == EDSTVTyp.RSWithRefptHolesBF) && U2 > (E3+E4))
                isValid = false;
            if ((Position.HUC.DstvTyp == EDSTVTyp.RSWithHolesRefptBF) && U2 > (E3 + E4))
                isValid = false;
  
            // The hint is reset on each call, then the note is appended for ids outside 1 to 859
            // whether or not the input is valid.
            ValidHint = isValid ? "" : "Inconsistent data! Please check the inputs.";
            if(id<=0 || id>=860)
                ValidHint += "\nATTENSION: This is NOT a standardised Joint to DIN EN 1993-1-8!";
            return isValid;
        }

        /// <summary>
        /// The element last written by SaveConfig; it is set only after the file was saved.
        /// </summary>
        XElement editedItem;
        public XElement EditedItem
        {
            get
            {
                return editedItem;
            }
            set
            {
                editedItem = value;
            }
        }
        int af;
        public int AF
        {
            get
            {
                return af;
            }
            set
            {
                af = value;
            }
        }
        /// <summary>
        /// Writes the shown values into the element named after DSTVCode under the dstvType group
        /// and saves the whole file. A new element gets no Id child; an existing one is updated
        /// field by field.
        /// </summary>
        public void SaveConfig()
        {

            var xPath = @"./" + dstvType;
            var Name = DSTVCode.Replace(' ', '_');
            try
            {
                // Reloads the file when the constructor could not load it, so a save can still
                // run.
                if (dstv_data == null)
                    dstv_data = XElement.Load(dstvfile);
                if (dstv_data == null)
                {
                    dstv_data = new XElement("dataroot");
                }
                var settingData = dstv_data.XPathSelectElement(xPath);
                if (settingData == null)
                {
                    settingData = new XElement(dstvType);
                    dstv_data.Add(settingData);
                }
                var item = settingData.XPathSelectElement(Name);
                if (item == null)
                {
                    item = new XElement(Name);
                    item.Add(new XElement("I-Profil", this.Dstv.ProfilName));
                    item.Add(new XElement("SchraubenD", this.Dstv.M));
  
                    item.Add(new XElement("StirnplatteB", this.BC));
                    item.Add(new XElement("StirnplatteH", this.HC));
                    item.Add(new XElement("StirnplatteT", this.TC));
                    item.Add(new XElement("E1", this.E1));
                    item.Add(new XElement("E2", this.E2));
                    item.Add(new XElement("E3", this.E3));
                    item.Add(new XElement("E4", this.E4));
                    item.Add(new XElement("U1", this.U1));
                    item.Add(new XElement("U2", this.U2));
                    item.Add(new XElement("W1", this.W1));
                    item.Add(new XElement("W2", this.W2));
                    item.Add(new XElement("W3", this.W3));
                    item.Add(new XElement("af", this.AF));
                    item.Add(new XElement("Row", Dstv.row));
                    item.Add(new XElement("Col", Dstv.col));
                    item.Add(new XElement("UserDef", "true"));
                    // The stamp holds the user name and the time in the sortable "s" format.
                    item.Add(new XElement("UserStamp", Environment.UserName + " " + System.DateTime.Now.ToString("s",CultureInfo.InvariantCulture)));
                    settingData.Add(item);
                }
                else
                {
                    // SetElementValue replaces an existing child or adds it when absent, so older
                    // records gain missing fields.
                    item.SetElementValue("I-Profil", this.Dstv.ProfilName);
                    item.SetElementValue("SchraubenD", this.Dstv.M);
                    item.SetElementValue("StirnplatteB", this.BC);
                    item.SetElementValue("StirnplatteH", this.HC);
                    item.SetElementValue("StirnplatteT", this.TC);
                    item.SetElementValue("Row", Dstv.row);
                    item.SetElementValue("Col", Dstv.col);
                    item.SetElementValue("W1", this.W1);
                    item.SetElementValue("W2", this.W2);
                    item.SetElementValue("W3", this.W3);
                    item.SetElementValue("E1", this.E1);
                    item.SetElementValue("E2", this.E2);
                    item.SetElementValue("E3", this.E3);
                    item.SetElementValue("E4", this.E4);
                    item.SetElementValue("U1", this.U1);
                    item.SetElementValue("U2", this.U2);
                    item.SetElementValue("af", this.AF);
                    item.SetElementValue("UserDef", "true");
                    // Outside the standard id range or without the plus service, each save adds
                    // one more UserStamp element rather than replacing the last one.
                    if(!((Id > 0 && Id < 860) && IsPlusVersionEnabled))
                        item.Add(new XElement("UserStamp", Environment.UserName + " " + System.DateTime.Now.ToString("s",CultureInfo.InvariantCulture)));
                }
                // The whole tree is written back, replacing the file; any error, here or above, is
                // shown in a message box.
                dstv_data.Save(dstvfile);
                EditedItem = item;

            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Shows a save error. Kept out of SaveConfig and AddConfig so that they name no WPF type
        /// themselves and run where WPF is not loaded.
        /// </summary>
        static void ShowError(string message)
        {
            MessageBox.Show(message);
        }

        /// <summary>
        /// Adds a new IH record built from NewName and the current values, then moves Id on by one.
        /// </summary>
        public void AddConfig()
        {
            
            var xPath = @"./" + dstvType;
            var Name = NewName?.Replace(' ', '_');
            // Only IH groups are handled; for any other type the method returns without changes.
            if(xPath.StartsWith("./IH")==false)
                return;
            string iProfil="";
            string M;
            // The profile is read from fixed character positions of NewName: index 7 selects the
            // series and index 8 marks a variant. The digits follow, plus an optional extra '0'
            // for four-digit heights. These index reads sit in their own try, so a NewName too
            // short for the branch taken shows a message and adds nothing. For 'C' and 'D',
            // I-Profil stays empty.
            try
            {
            // Example NewName "IH_1.1_E_20_M16": index 7 is 'E', index 8 is '_', so iProfil is
            // "IPE 200"; "IH_1.1_Eo_20..." reads digits from 10 and 11 instead, giving "IPEo 200".
            switch (NewName[7])
            {
                case 'E':
                    iProfil = "IPE " + NewName[9] + NewName[10] + "0";
                    if (NewName[8] == 'o')
                        iProfil = "IPEo " + NewName[10] + NewName[11] + "0";
                    if (NewName[8] == 'v')
                        iProfil = "IPEv " + NewName[10] + NewName[11] + "0";
                    break;
                case 'A':
                    if (NewName[8] == 'A')
                    {
                        iProfil = "HEAA " + NewName[10] + NewName[11] + "0";
                        if (NewName[12] == '0')
                            iProfil += "0";
                    }
                    else
                    {
                        iProfil = "HEA " + NewName[9] + NewName[10] + "0";
                        if (NewName[11] == '0')
                            iProfil += "0";
                    }
                    break;
                case 'B':
                    iProfil = "HEB " + NewName[9] + NewName[10] + "0";
                    if (NewName[11] == '0')
                        iProfil += "0";
                    break;
                case 'M':
                    iProfil = "HEM " + NewName[9] + NewName[10] + "0";
                    if (NewName[11] == '0')
                        iProfil += "0";
                    break;
                  case 'C':
                    break;
                case 'D':
                    break;
            }      
            // The last two characters are taken as the bolt size, e.g. "...M16" gives "16".
            M = NewName.Substring(NewName.Length-2, 2);
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
                return;
            }
            try
            {
                if (dstv_data == null)
                    dstv_data = XElement.Load(dstvfile);
                if (dstv_data == null)
                {
                    dstv_data = new XElement("dataroot");
                }
                var settingData = dstv_data.XPathSelectElement(xPath);
                if (settingData == null)
                {
                    settingData = new XElement(dstvType);
                    dstv_data.Add(settingData);
                }
                // An element with this name already present is left as it is; the file is still
                // saved and Id still incremented.
                var item = settingData.XPathSelectElement(Name);
                if (item == null)
                {
                    item = new XElement(Name);
                    // The new record takes the current Id; the Id++ below then runs the setter,
                    // which looks up the record with the next id.
                    item.Add(new XElement("Id", Id));
                    item.Add(new XElement("I-Profil", iProfil));
                    item.Add(new XElement("SchraubenD", M));
                    item.Add(new XElement("StirnplatteT", this.TC));
                    item.Add(new XElement("StirnplatteB", this.BC));
                    item.Add(new XElement("StirnplatteH", this.HC));

                    // IH1.1 and IH2.1 get two rows, IH3.1 and IH4.1 three; IH2.1 and IH4.1 get
                    // four columns, the others two. Any other IH group gets only the plate fields.
                    if (xPath == "./IH1.1" || xPath == "./IH2.1")
                    {
                        item.Add(new XElement("E1", this.E1));
                        item.Add(new XElement("E2", this.E2));
                        item.Add(new XElement("E3", this.E3));
                        item.Add(new XElement("E4", this.E4));
                        item.Add(new XElement("U2", this.U2));
                        item.Add(new XElement("U1", this.U1));
                        item.Add(new XElement("W1", this.W1));
                        item.Add(new XElement("W2", this.W2));
                        item.Add(new XElement("W3", this.W3));
                        item.Add(new XElement("af", "0"));
                        item.Add(new XElement("Row", "2"));
                        if ( xPath == "./IH2.1" )
                            item.Add(new XElement("Col", "4"));
                        else
                            item.Add(new XElement("Col", "2"));
                     }
                    else if (xPath == "./IH3.1" || xPath == "./IH4.1")
                    {
                        item.Add(new XElement("E4", this.E4));
                        item.Add(new XElement("E3", this.E3));
                        item.Add(new XElement("E2", this.E2));
                        item.Add(new XElement("E1", this.E1));
                        item.Add(new XElement("U2", this.U2));
                        item.Add(new XElement("U1", this.U1));
                        item.Add(new XElement("W1", this.W1));
                        item.Add(new XElement("W2", this.W2));
                        item.Add(new XElement("W3", this.W3));
                        item.Add(new XElement("af", "0"));
                        item.Add(new XElement("Row", "3"));
                        if (xPath == "./IH4.1")
                            item.Add(new XElement("Col", "4"));
                        else
                            item.Add(new XElement("Col", "2"));
                    }
                    item.Add(new XElement("UserDef", "true"));
                    settingData.Add(item);
                }

                dstv_data.Save(dstvfile);
                // Runs the Id setter, which reloads the record with the new id; when none exists
                // it stops at its catch and the current values remain.
                Id++;
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }


    }
}
