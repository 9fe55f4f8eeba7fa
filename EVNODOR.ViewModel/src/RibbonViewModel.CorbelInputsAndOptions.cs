/*
 * Binds the corbel input controls to the current Position. Each bound property turns a combo-box
 * index, a number or a toggle into a value in Position.ConstructiveSpec, Position.Geometry or
 * Position.DesignLoad, and turns that value back into what the control shows. Index properties
 * convert through switch tables, so the order of each table must match the order of the list the
 * control shows, such as HSCDAList or CorbelTypeList. Setters write into Position first and then
 * raise change notifications for the property itself and for the properties derived from it.
 * Setters that affect the anchor count re-raise the count limits only when the count is visible.
 * The rest of the code serves report page numbering, the update-on-start setting, resource labels,
 * help item lists, country contacts and report commands.
 */
using HDFrame.Measurement;
using EVNODOR.ViewModel.Resources;
using EVNODOR.Contracts;
using HDFrame.Common;
using HDFrame.SoftReg;
using System.Collections.Generic;
using System.Linq;
using HDFrame.Update.WpfDialog;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using System.Windows;
using EVNODOR.Windows.Commands;
using System.ComponentModel;
using System.Windows.Media;
using HDFrame.Data;

using EVNODOR.Services;
using HDFrame.Globalization;
using System.Windows.Documents;
using HDFrame.Contact;

using System.Windows.Threading;
using System.Drawing;
using HDFrame.PdfViewer;
using Size = System.Windows.Size;

namespace EVNODOR.ViewModel
{
	public sealed partial class RibbonViewModel : ViewModelBase, IView, ICalculationCalculatedListener, ICalculationServiceListener, IServiceListener, ICalculationClearedListener, ICalculationStartedListener, IDataErrorInfo
	{
        /// <summary>
        /// Head is stored as the letter "V" or "H", and any value other than "V" reads as false.
        /// The setter returns early when nothing changes, so it raises no notifications in that
        /// case.
        /// </summary>
        public bool IsVerticalHeader
        {
            get
            {
                return Position.ConstructiveSpec.Head == "V";
            }
            set
            {
                if (IsVerticalHeader != value)
                {
                    Position.ConstructiveSpec.Head = value ? "V" : "H";

                    firePropertyChangedEvent("IsVerticalHeader");

                    // This is the same test IsEVNODORConutVisible applies: the count limits are
                    // re-raised for every non-beam application, and for a beam only in verify-only
                    // mode.
                    if ((Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Beam || IsVerifyOnly))
                    {
                        firePropertyChangedEvent("MaxEVNODORNum");
                        firePropertyChangedEvent("MinEVNODORNum");
                        firePropertyChangedEvent("EVNODORCount");
                    }
                }
            }
        }

        /// <summary>
        /// Derived only from IsDoubleCorbel. The IsDoubleCorbel setter raises its notification by
        /// name, so a rename here must also be made there.
        /// </summary>
        public string DoubleCorbelYesNoLabel
        {
            get
            {
                if (IsDoubleCorbel)
                    return global::EVNODOR.ViewModel.Resources.GeneralResource.Yes;
                else
                    return global::EVNODOR.ViewModel.Resources.GeneralResource.No;
            }
        }

        public bool IsDoubleCorbel
        {
            get
            {
                return Position.ConstructiveSpec.IsDoubleCorbel;
            }
            set
            {
                if (IsDoubleCorbel != value)
                {
                    Position.ConstructiveSpec.IsDoubleCorbel = value;

                    firePropertyChangedEvent("IsDoubleCorbel");
                    firePropertyChangedEvent("DoubleCorbelYesNoLabel");
                }
            }
        }

        /// <summary>
        /// Maps the stored Wk value to a list index: 0.4 gives 0, 0.3 gives 1 and 0.2 gives 2.
        /// Reading and writing use different defaults: an unknown stored value reads as index 0,
        /// but an out-of-range index writes 0.3.
        /// </summary>
        public int Selected_Wk
        {
            get
            {
                int a;
                // Formatting with one decimal place and the invariant culture makes near values
                // match the case labels and keeps a comma-decimal culture from breaking them. For
                // example, 0.31 formats as "0.3" and gives index 1.
                switch (Position.ConstructiveSpec.Wk.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture))
                {
                    case "0.4":
                        a = 0;
                        break;
                    case "0.3":
                        a = 1;
                        break;
                    case "0.2":
                        a = 2;
                        break;
                    default:
                        a = 0;
                        break;
                }
                return a;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        Position.ConstructiveSpec.Wk = 0.4;
                        break;
                    case 1:
                        Position.ConstructiveSpec.Wk = 0.3;
                        break;
                    case 2:
                        Position.ConstructiveSpec.Wk = 0.2;
                        break;
                    default:
                        Position.ConstructiveSpec.Wk = 0.3;
                        break;
                }
                // Raised on every assignment, even when the index did not change.
                firePropertyChangedEvent("Selected_Wk");
            }
        }

        // DA
        public List<string> HSCDAList
        {
            // The Plus list adds 18, 22 and 26 mm after 25 mm, at positions 5 to 7, which is where
            // Selected_Da puts them. As a result the list is not sorted by diameter. A new list is
            // built on each read, so it follows IsPlusVersionEnabled at the moment it is read.
            get
            {
                if (IsPlusVersionEnabled)
                    return new List<string>() { "Ø = 12 mm", "Ø = 14 mm", "Ø = 16 mm", "Ø = 20 mm", "Ø = 25 mm", "Ø = 18 mm", "Ø = 22 mm", "Ø = 26 mm" };
                else
                    return new List<string>() { "Ø = 12 mm", "Ø = 14 mm", "Ø = 16 mm", "Ø = 20 mm", "Ø = 25 mm" };
            }
        }

        /// <summary>
        /// Maps the anchor diameter in mm to a position in HSCDAList. The "#" format rounds to a
        /// whole number, so 19.6 formats as "20" and gives index 3. Any diameter outside the table
        /// reads as index 3, which is 20 mm.
        /// </summary>
        public int Selected_Da
        {
            get
            {
                int a;
                switch (Position.ConstructiveSpec.DAnker[Linear.mm].ToString("#"))
                {
                    case "25":
                        a = 4;
                        break;
                    case "20":
                        a = 3;
                        break;
                    case "16":
                        a = 2;
                        break;
                    case "14":
                        a = 1;
                        break;
                    case "12":
                        a = 0;
                        break;
                    case "18":
                        a = 5;
                        break;
                    case "22":
                        a = 6;
                        break;
                    case "26":
                        a = 7;
                        break;
                    default:
                        a = 3;
                        break;
                }
                return a;
            }
            set
            {
                // Index 0 to 7 becomes a diameter following the order of HSCDAList. Any other
                // index falls back to 20 mm.
                double dA;
                switch (value)
                {
                    case 0:
                        dA = 12.0;
                        break;
                    case 1:
                        dA = 14.0;
                        break;
                    case 2:
                        dA = 16.0;
                        break;
                    case 3:
                        dA = 20.0;
                        break;
                    case 4:
                        dA = 25.0;                  
                        break;
					case 5:
						dA = 18.0;
						break;
					case 6:
						dA = 22.0;
						break;
					case 7:
						dA = 26.0;
						break;
					default:
                        dA = 20.0;
                        break;
                }
                // Picks the first available anchor whose thread matches the diameter within
                // TOLERANCE; if none matches, EVNODORAnchor becomes null and the material step below
                // is skipped.
                Position.EVNODORAnchor = this.availableEVNODOR.FirstOrDefault((IHSCAnchor obj) => Math.Abs(obj.Thread - dA) < TOLERANCE);
                // The diameter is stored even when no anchor matched, so the spec can hold a
                // diameter while EVNODORAnchor is null.
                Position.ConstructiveSpec.DAnker[Linear.mm] = dA;

                // Only diameters above 14 mm reach this step, so choosing 12 or 14 mm leaves the
                // matched anchor's material as it was. Choosing 16 mm sets "B500B" on the matched
                // anchor.
                if (Position.ConstructiveSpec.DAnker[Linear.mm] > 14)
                {
                    if (Position.EVNODORAnchor != null)
                        Position.EVNODORAnchor.Material = "B500B";
                }
                // These names are raised after both the anchor and the diameter are stored, so
                // bound controls that re-query them see the new pair.
                firePropertyChangedEvent("Selected_Da");
                firePropertyChangedEvent("SelectedBst");
                firePropertyChangedEvent("IsBstEnabled");
                firePropertyChangedEvent("FormworkAccessoriesList");
                firePropertyChangedEvent("SelectedFormworkAccessories");

                // The count limits are only re-read when they are shown. This matches
                // IsEVNODORConutVisible: beams show the count only in verify-only mode.
                if ((Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Beam || IsVerifyOnly))
                {
                    firePropertyChangedEvent("MaxEVNODORNum");
                    firePropertyChangedEvent("MinEVNODORNum");
                    firePropertyChangedEvent("EVNODORCount");
                }
            }
        }

        // Type
        public List<string> CorbelTypeList
        {
            // The entries come from ToolTipArray positions 9 to 11, or 9 to 13 with Plus. List
            // position n is matched to the type code that Selected_CorbelType assigns to index n.
            get
            {
                if (!IsPlusVersionEnabled)
                    return new List<string>() { ToolTipArray[9], ToolTipArray[10], ToolTipArray[11] };
                else
                    return new List<string>() { ToolTipArray[9], ToolTipArray[10], ToolTipArray[11], ToolTipArray[12], ToolTipArray[13] };
            }
        }

        /// <summary>
        /// Maps the type code letter to a list index: M gives 0, K 1, T 2, R 3, G 4 and S 5. An
        /// unknown code reads as 0.
        /// </summary>
        public int Selected_CorbelType
        {
            get
            {
                int a;
                switch (Position.ConstructiveSpec.CorbelType)
                {
                    case "M":
                        a = 0;
                        break;
                    case "K":
                        a = 1;
                        break;
                    case "T":
                        a = 2;
                        break;
                    case "R":
                        a = 3;
                        break;
                    case "G":
                        a = 4;
                        break;
                    case "S":
                        a = 5;
                        break;
                    default:
                        a = 0;
                        break;
                }
                return a;
            }
            set
            {
                // Each case sets the formwork accessory as well as the code. K and T select the
                // sleeve accessory, and every other type selects the default formwork. All types
                // except M and the fallback also force SeparateCorbelStirrup to true. M leaves
                // that flag as it was.
                switch (value)
                {
                    case 0:
                        Position.ConstructiveSpec.CorbelType = "M";
                        Position.ConstructiveSpec.FormworkAccessories = EFormworkAccessories.formwork_default;
                        break;
                    case 1:
                        Position.ConstructiveSpec.CorbelType = "K";
                        Position.ConstructiveSpec.FormworkAccessories = EFormworkAccessories.gap_20_element_sleeve_D33_20_element_sleeve_standard_casing_optimized_D33_16;
                        Position.ConstructiveSpec.SeparateCorbelStirrup = true;
                        break;
                    case 2:
                        Position.ConstructiveSpec.CorbelType = "T";
                        Position.ConstructiveSpec.FormworkAccessories = EFormworkAccessories.gap_20_element_sleeve_D33_20_element_sleeve_standard_casing_optimized_D33_16;
                        Position.ConstructiveSpec.SeparateCorbelStirrup = true;
                        break;
                    case 3:
                        Position.ConstructiveSpec.CorbelType = "R";
                        Position.ConstructiveSpec.FormworkAccessories = EFormworkAccessories.formwork_default;
                        Position.ConstructiveSpec.SeparateCorbelStirrup = true;
                        break;
                    case 4:
                        Position.ConstructiveSpec.CorbelType = "G";
                        Position.ConstructiveSpec.FormworkAccessories = EFormworkAccessories.formwork_default;
                        Position.ConstructiveSpec.SeparateCorbelStirrup = true;
                        break;
                    case 5:
                        Position.ConstructiveSpec.CorbelType = "S";
                        Position.ConstructiveSpec.FormworkAccessories = EFormworkAccessories.formwork_default;
                        Position.ConstructiveSpec.SeparateCorbelStirrup = true;
                        break;
                    default:
                        Position.ConstructiveSpec.CorbelType = "M";
                        Position.ConstructiveSpec.FormworkAccessories = EFormworkAccessories.formwork_default;
                        break;
                }
                // This runs on every assignment, including a re-selection of the same type, so any
                // joint sizes the user entered are overwritten. Type T gets Rj = 10 mm and Uj = 20
                // mm, and every other type sets both to 0.
                if (Position.ConstructiveSpec.CorbelType != "T")
                {
                    Position.Geometry.Rj[Linear.mm] = 0.0;
                    Position.Geometry.Uj[Linear.mm] = 0.0;
                }
                else
                {
                    Position.Geometry.Rj[Linear.mm] = 10.0;
                    Position.Geometry.Uj[Linear.mm] = 20.0;
                }

                // The notifications cover every field the switch and the joint step may have
                // changed. They also cover the joint and stirrup flags whose enabled state may
                // follow the type.
                firePropertyChangedEvent("Selected_CorbelType");
                firePropertyChangedEvent("SelectedFormworkAccessories");
                firePropertyChangedEvent("IsFormworkAccessoriesEnabled");
                firePropertyChangedEvent("IsSeparateStirrup");
                firePropertyChangedEvent("IsSeparateStirrupEnabled");
                firePropertyChangedEvent("Rj");
                firePropertyChangedEvent("Uj");
                firePropertyChangedEvent("IsKeyedJoint");
                firePropertyChangedEvent("IsShearJoint");
            }
        }
        // DsV
        public int Selected_ColReDs
        {
            // Maps the column bar diameter in mm to an index in ascending order, from 12 mm at
            // index 0 to 40 mm at index 7. A diameter of 27.6 formats as "28" and gives index 5.
            // Unknown values read as index 0.
            get
            {
                int a;
                switch (Position.ConstructiveSpec.ColReDs[Linear.mm].ToString("#"))
                {
                    case "40":
                        a = 7;
                        break;
                    case "32":
                        a = 6;
                        break;
                    case "28":
                        a = 5;
                        break;
                    case "25":
                        a = 4;
                        break;
                    case "20":
                        a = 3;
                        break;
                    case "16":
                        a = 2;
                        break;
                    case "14":
                        a = 1;
                        break;
                    case "12":
                        a = 0;
                        break;
                    default:
                        a = 0;
                        break;
                }
                return a;
            }
            set
            {
                // Any index outside 0 to 7 stores 12 mm, which matches the getter's default.
                switch (value)
                {
                    case 0:
                        Position.ConstructiveSpec.ColReDs[Linear.mm] = 12.0;
                        break;
                    case 1:
                        Position.ConstructiveSpec.ColReDs[Linear.mm] = 14.0;
                        break;
                    case 2:
                        Position.ConstructiveSpec.ColReDs[Linear.mm] = 16.0;
                        break;
                    case 3:
                        Position.ConstructiveSpec.ColReDs[Linear.mm] = 20.0;
                        break;
                    case 4:
                        Position.ConstructiveSpec.ColReDs[Linear.mm] = 25.0;
                        break;
                    case 5:
                        Position.ConstructiveSpec.ColReDs[Linear.mm] = 28.0;
                        break;
                    case 6:
                        Position.ConstructiveSpec.ColReDs[Linear.mm] = 32.0;
                        break;
                    case 7:
                        Position.ConstructiveSpec.ColReDs[Linear.mm] = 40.0;
                        break;
                    default:
                        Position.ConstructiveSpec.ColReDs[Linear.mm] = 12.0;
                        break;
                }
                // MinCvBst is read after the new diameter is stored. The cover is only ever raised
                // here, never lowered. For example, a cover of 30 with a minimum of 35 becomes 35
                // and Cover is notified, while a cover of 40 stays 40.
                double MinCVBst = Position.ConstructiveSpec.MinCvBst;
                if (Position.ConstructiveSpec.Cnom[Linear.mm] < MinCVBst)
                {
                    Position.ConstructiveSpec.Cnom[Linear.mm] = MinCVBst;
                    firePropertyChangedEvent("Cover");
                }
                // A new bar diameter re-raises the anchor count limits under the same visibility
                // rule as the other count-affecting setters.
                if ((Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Beam || IsVerifyOnly))
                {
                    firePropertyChangedEvent("MaxEVNODORNum");
                    firePropertyChangedEvent("MinEVNODORNum");
                    firePropertyChangedEvent("EVNODORCount");
                }
                firePropertyChangedEvent("Selected_ColReDs");
            }
        }
        // Dsw
        public int Selected_Dsw
        {
            // Maps the stirrup diameter to an unshifted index: 6 mm gives 0 and 16 mm gives 5. An
            // unknown value reads as 1, which is 8 mm.
            get
            {
                int a;
                switch (Position.ConstructiveSpec.Dsw[Linear.mm].ToString("#"))
                {
                    case "16":
                        a = 5;
                        break;
                    case "14":
                        a = 4;
                        break;
                    case "12":
                        a = 3;
                        break;
                    case "10":
                        a = 2;
                        break;
                    case "8":
                        a = 1;
                        break;
                    case "6":
                        a = 0;
                        break;
                    default:
                        a = 1;
                        break;
                }

                // The negated chain is true for Beam, Wall, SL_head and head, and the extra OR
                // adds SL_wall. For these types the index is shifted down by one, so index 0 means
                // 8 mm. For a Wall with 10 mm stirrups, a is 2 and the getter returns 1. A stored
                // 6 mm reads as -1 for these types.
                if (!(Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Beam 
                    && Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Wall 
                    && Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.SL_head 
                    && Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.head) ||
                    Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.SL_wall)
                    return (a - 1);
                else
                    return a;
            }
            set
            {
                int _value = value;

                // This mirrors the getter's shift so a round trip keeps the value. For a Wall,
                // index 1 becomes 2 and stores 10 mm. For the other types the index is used as
                // given.
                if (!(Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Beam 
                    && Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Wall 
                    && Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.SL_head 
                    && Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.head) ||
                    Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.SL_wall)
                    _value = value + 1;

                switch (_value)
                {
                    case 0:
                        Position.ConstructiveSpec.Dsw[Linear.mm] = 6.0;
                        break;
                    case 1:
                        Position.ConstructiveSpec.Dsw[Linear.mm] = 8.0;
                        break;
                    case 2:
                        Position.ConstructiveSpec.Dsw[Linear.mm] = 10.0;
                        break;
                    case 3:
                        Position.ConstructiveSpec.Dsw[Linear.mm] = 12.0;
                        break;
                    case 4:
                        Position.ConstructiveSpec.Dsw[Linear.mm] = 14.0;
                        break;
                    case 5:
                        Position.ConstructiveSpec.Dsw[Linear.mm] = 16.0;
                        break;
                    // After the shift, an index outside 0 to 5 stores 8 mm.
                    default:
                        Position.ConstructiveSpec.Dsw[Linear.mm] = 8.0;
                        break;
                }
                // This is the same cover rule as for the column bars: Cnom is raised to MinCvBst
                // when it is below it, and it is never lowered.
                double MinCVBst = Position.ConstructiveSpec.MinCvBst;
                if (Position.ConstructiveSpec.Cnom[Linear.mm] < MinCVBst)
                {
                    Position.ConstructiveSpec.Cnom[Linear.mm] = MinCVBst;
                    firePropertyChangedEvent("Cover");
                }
                if ((Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Beam || IsVerifyOnly))
                {
                    firePropertyChangedEvent("MaxEVNODORNum");
                    firePropertyChangedEvent("MinEVNODORNum");
                    firePropertyChangedEvent("EVNODORCount");
                }
                firePropertyChangedEvent("Selected_Dsw");
            }
        }
        // Shear
        public int Selected_SwShear
        {
            // Only 50 and 100 mm are mapped. Any other stored spacing reads as index 0, and any
            // other index stores 50 mm.
            get
            {
                int a;
                switch (Position.ConstructiveSpec.SwShear[Linear.mm].ToString("#"))
                {
                    case "50":
                        a = 0;
                        break;
                    case "100":
                        a = 1;
                        break;
                    default:
                        a = 0;
                        break;
                }
                return a;
            }
            set
            {
                switch (value)
                {
                    case 0:
                        Position.ConstructiveSpec.SwShear[Linear.mm] = 50.0;
                        break;
                    case 1:
                        Position.ConstructiveSpec.SwShear[Linear.mm] = 100.0;
                        break;
                    default:
                        Position.ConstructiveSpec.SwShear[Linear.mm] = 50.0;
                        break;
                }
                firePropertyChangedEvent("Selected_SwShear");
            }
        }
        // SwCol
        public double SwCol
        {
            // Setters of this kind compare against TOLERANCE and skip both the store and the
            // notification for smaller changes. This avoids feedback loops from rounding in
            // two-way bindings.
            get
            {
                return Position.ConstructiveSpec.Sw[Linear.mm];
            }
            set
            {
                if (Math.Abs(SwCol - value) > TOLERANCE)
                {
                    Position.ConstructiveSpec.Sw[Linear.mm] = value;
                    firePropertyChangedEvent("SwCol");
                }
            }
        }
        // Tj
        public double Tj
        {
            // Tj is passed straight through in mm. Unlike Rj and Uj, it is not reset by
            // Selected_CorbelType.
            get { return Position.Geometry.Tj[Linear.mm]; }
            set
            {
                if (Math.Abs(Tj - value) > TOLERANCE)
                {
                    Position.Geometry.Tj[Linear.mm] = value;
                    firePropertyChangedEvent("Tj");
                }
            }
        }
        // Rj
        public double Rj
        {
            // Selected_CorbelType writes Rj directly and then raises "Rj", so a value typed here
            // lasts only until the next type selection.
            get { return Position.Geometry.Rj[Linear.mm]; }
            set
            {
                if (Math.Abs(Rj - value) > TOLERANCE)
                {
                    Position.Geometry.Rj[Linear.mm] = value;
                    firePropertyChangedEvent("Rj");
                }
            }
        }
        // Uj
        public double Uj
        {
            // Uj is set to 20 mm for type T and to 0 for every other type whenever the corbel type
            // is assigned.
            get { return Position.Geometry.Uj[Linear.mm]; }
            set
            {
                if (Math.Abs(Uj - value) > TOLERANCE)
                {
                    Position.Geometry.Uj[Linear.mm] = value;
                    firePropertyChangedEvent("Uj");
                }
            }
        }
        // Layout
        public int Selected_Layer
        {
            // Maps the layer count 1 to 3 to index 0 to 2, with 1 as the fallback in both
            // directions. IsVerifyOnly reads this index to choose the provided anchor number.
            get
            {
                int a;
                switch (Position.ConstructiveSpec.EVNODORLayer)
                {
                    case 1:
                        a = 0;
                        break;
                    case 2:
                        a = 1;
                        break;
                    case 3:
                        a = 2;
                        break;
                    default:
                        a = 0;
                        break;
                }
                return a;
            }
            set
            {
                // This setter does not update EVNODORProvNum. A layer change in verify-only mode
                // keeps the number IsVerifyOnly set until IsVerifyOnly is assigned again.
                switch (value)
                {
                    case 0:
                        Position.ConstructiveSpec.EVNODORLayer = 1;
                        break;
                    case 1:
                        Position.ConstructiveSpec.EVNODORLayer = 2;
                        break;
                    case 2:
                        Position.ConstructiveSpec.EVNODORLayer = 3;
                        break;
                    default:
                        Position.ConstructiveSpec.EVNODORLayer = 1;
                        break;
                }
                if ((Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Beam || IsVerifyOnly))
                {
                    firePropertyChangedEvent("MaxEVNODORNum");
                    firePropertyChangedEvent("MinEVNODORNum");
                    firePropertyChangedEvent("EVNODORCount");
                }
                firePropertyChangedEvent("Selected_Layer");
            }
        }
        //DsV
        public double ColReDs
        {
            // This is the free numeric form of the column bar diameter. It applies the same cover
            // rule and count refresh as Selected_ColReDs, but it raises only "ColReDs".
            get { return Position.ConstructiveSpec.ColReDs[Linear.mm]; }
            set
            {
                if (Math.Abs(ColReDs - value) > TOLERANCE)
                {
                    Position.ConstructiveSpec.ColReDs[Linear.mm] = value;
                    double MinCVBst = Position.ConstructiveSpec.MinCvBst;
                    if (Position.ConstructiveSpec.Cnom[Linear.mm] < MinCVBst)
                    {
                        Position.ConstructiveSpec.Cnom[Linear.mm] = MinCVBst;
                        firePropertyChangedEvent("Cover");
                    }
                    if ((Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Beam || IsVerifyOnly))
                    {
                        firePropertyChangedEvent("MaxEVNODORNum");
                        firePropertyChangedEvent("MinEVNODORNum");
                        firePropertyChangedEvent("EVNODORCount");
                    }
                    firePropertyChangedEvent("ColReDs");
                }
            }
        }

        /// <summary>
        /// ColReCount1 and ColReCount2 are plain pass-throughs with a change check. They do not
        /// re-raise the anchor count limits.
        /// </summary>
        public int ColReCount1
        {
            get { return Position.ConstructiveSpec.ColReCount1; }
            set
            {
                if (ColReCount1 != value)
                {
                    Position.ConstructiveSpec.ColReCount1 = value;

                    firePropertyChangedEvent("ColReCount1");
                }
            }
        }

        public int ColReCount2
        {
            get { return Position.ConstructiveSpec.ColReCount2; }
            set
            {
                if (ColReCount2 != value)
                {
                    Position.ConstructiveSpec.ColReCount2 = value;

                    firePropertyChangedEvent("ColReCount2");
                }
            }
        }

        // FED
        public double FED
        {
            // The getter rounds to 3 decimals, and the setter compares the new value against that
            // rounded value within TOLERANCE.
            get { return Math.Round(Position.DesignLoad.Fed[Pointload.kN], 3); }
            set
            {
                if (Math.Abs(FED - value) > TOLERANCE)
                {
                    Position.DesignLoad.Fed[Pointload.kN] = value;

                    // With IsHedGT02Fed set, HED is raised to at least 20 % of FED and is never
                    // lowered. For example, with FED = 500 and HED = 80, HED becomes 100, while
                    // HED = 150 stays 150.
                    if (IsHedGT02Fed && (Position.DesignLoad.Hed[Pointload.kN] < 0.2 * Position.DesignLoad.Fed[Pointload.kN]))
                    {
                        Position.DesignLoad.Hed[Pointload.kN] = 0.2 * Position.DesignLoad.Fed[Pointload.kN];
                        firePropertyChangedEvent("HED");
                    }
                    firePropertyChangedEvent("FED");
                    // For the head application the 20 % rule is applied unconditionally and can
                    // also lower HED. With FED = 500 and HED = 150, HED becomes 100 here, even
                    // after the step above kept it.
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.head)
                    {
                        Position.DesignLoad.Hed[Pointload.kN] = 0.2 * Position.DesignLoad.Fed[Pointload.kN];
                        firePropertyChangedEvent("HED");
                    }
                }
            }
        }
        // HED
        public double HED
        {
            // Rounded to 3 decimals like FED, so the TOLERANCE check compares against the
            // displayed value.
            get { return Math.Round(Position.DesignLoad.Hed[Pointload.kN], 3); }
            set
            {
                if (Math.Abs(HED - value) > TOLERANCE)
                {
                    Position.DesignLoad.Hed[Pointload.kN] = value;
                    firePropertyChangedEvent("HED");
                }
            }
        }
        // NED
        public double NED
        {
            // NED and VED are point loads in kN, PD is a line load in kN/m and MED is a moment in
            // kNm. Each is stored in that unit through the quantity's unit indexer.
            get { return Position.DesignLoad.Ned[Pointload.kN]; }
            set
            {
                if (Math.Abs(NED - value) > TOLERANCE)
                {
                    Position.DesignLoad.Ned[Pointload.kN] = value;
                    firePropertyChangedEvent("NED");
                }
            }
        }
        // VED
        public double VED
        {
            get { return Position.DesignLoad.Ved[Pointload.kN]; }
            set
            {
                if (Math.Abs(VED - value) > TOLERANCE)
                {
                    Position.DesignLoad.Ved[Pointload.kN] = value;
                    firePropertyChangedEvent("VED");
                }
            }
        }
        // PD
        public double PD
        {
            get { return Position.DesignLoad.Pd[Lineload.kN_m]; }
            set
            {
                if (Math.Abs(PD - value) > TOLERANCE)
                {
                    Position.DesignLoad.Pd[Lineload.kN_m] = value;
                    firePropertyChangedEvent("PD");
                }
            }
        }
        // MED
        public double MED
        {
            get { return Position.DesignLoad.Med[PointMoment.kNm]; }
            set
            {
                if (Math.Abs(MED - value) > TOLERANCE)
                {
                    Position.DesignLoad.Med[PointMoment.kNm] = value;
                    firePropertyChangedEvent("MED");
                }
            }
        }
        /// <summary>
        /// The page numbering setters store into their backing fields and notify on every
        /// assignment, with no change check.
        /// </summary>
        public int PageStartNr
        {
            get
            {
                return pageStartNr;
            }
            set
            {
                pageStartNr = value;

                firePropertyChangedEvent("PageStartNr");
            }
        }
        public string PageNrPrefix
        {
            get
            {
                return pageNrPrefix;
            }
            set
            {
                pageNrPrefix = value;

                firePropertyChangedEvent("PageNrPrefix");
            }
        }
        public string PageNrSuffix
        {
            get
            {
                return pageNrSuffix;
            }
            set
            {
                pageNrSuffix = value;

                firePropertyChangedEvent("PageNrSuffix");
            }
        }

        #region Updates
        /// <summary>
        /// Notifies on every assignment, so showing or hiding the waiting indicator always reaches
        /// the view.
        /// </summary>
        public Visibility WaitingUpdateVisibility
        {
            get
            {
                return waitingVisibility;
            }
            set
            {
                waitingVisibility = value;

                firePropertyChangedEvent("WaitingUpdateVisibility");
            }
        }

        public string WaitingStr
        {
            get
            {
                return MenuResource.UpdateChecking;
            }
        }

        public string UpdateOnStart_Label
        {
            get
            {
                return MenuResource.CheckForUpdatesAtProgrammStart;
            }
        }

        /// <summary>
        /// The setter keeps the field and the stored setting in step. It writes bool.ToString(),
        /// which is "True" or "False", under section "Update" and key "CheckUpdate".
        /// </summary>
        public bool UpdateOnStart
        {
            get
            {
                return bUpdateOnStart;
            }
            set
            {
                bUpdateOnStart = value;
                HDFrame.Setting.SetValue("Update", "CheckUpdate", bUpdateOnStart.ToString());
                firePropertyChangedEvent("UpdateOnStart");
            }
        }
        #endregion

        /// <summary>
        /// These label properties look up their resource string on each read. Nothing here caches
        /// them.
        /// </summary>
        public string ShowMoreSolutionsLabel
        {
            get { return GeneralResource.ShowAlternativSolutions; }
        }

        public string ReduceDeltaCdevLabel
        {
            get { return GeneralResource.ReduceDeltaCdev; }
        }
        public string ElastomerlagerLabel
        {
            get { return GeneralResource.Elastomerlager; }
        }
        public string YesLabel
        {
            get { return GeneralResource.Yes; }
        }
        public string NoLabel
        {
            get { return GeneralResource.No; }
        }
        public string ObstructedBearingLabel
        {
            get { return GeneralResource.ApproachH; }
        }
        public string EVNODORNumLabel
        {
            get { return GeneralResource.EVNODORProvNumber; }
        }
        public string Layout1Label
        {
            get { return GeneralResource.StirrupLayout1; }
        }
        public string Layout2Label
        {
            get { return GeneralResource.StirrupLayout2; }
        }


        /// <summary>
        /// Every assignment, including an unchanged one, resets EVNODORProvNum. Turning verify-only
        /// on gives 2 for a single layer (Selected_Layer 0) and 4 otherwise. Turning it off gives
        /// 0.
        /// </summary>
        public bool IsVerifyOnly
        {
            get { return bVerifyOnly; }
            set
            {
                bVerifyOnly = value;
                if (bVerifyOnly)
                    Position.ConstructiveSpec.EVNODORProvNum = (Selected_Layer == 0) ? 2 : 4;
                else
                    Position.ConstructiveSpec.EVNODORProvNum = 0;

                // The count limits are raised without the visibility guard used elsewhere, because
                // turning verify-only on or off changes the visibility itself.
                firePropertyChangedEvent("IsVerifyOnly");
                firePropertyChangedEvent("IsEVNODORConutVisible");
                firePropertyChangedEvent("YesNoLabel");
                firePropertyChangedEvent("MaxEVNODORNum");
                firePropertyChangedEvent("MinEVNODORNum");
                firePropertyChangedEvent("EVNODORCount");

                // The formwork accessory list and the current selection are re-raised here, as
                // they are in the anchor diameter setter.
                firePropertyChangedEvent("FormworkAccessoriesList");
                firePropertyChangedEvent("SelectedFormworkAccessories");
            }
        }

        public string IsCW2VerifyLabel
        {
            get { return GeneralResource.RSCrackWidth; }
        }
        /// <summary>
        /// This flag is stored on Position itself, not on ConstructiveSpec. Its label CWYesNoLabel
        /// is raised together with it.
        /// </summary>
        public bool IsCW2Verify
        {
            get
            {
                return Position.IsCW2Verify;
            }
            set
            {
                if (IsCW2Verify != value)
                {
                    Position.IsCW2Verify = value;

                    firePropertyChangedEvent("IsCW2Verify");
                    firePropertyChangedEvent("CWYesNoLabel");
                }
            }
        }
        /// <summary>
        /// The count is hidden only for a beam outside verify-only mode. Every other application
        /// always shows it.
        /// </summary>
        public bool IsEVNODORConutVisible
        {
            get
            {
                if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam)
                    return IsVerifyOnly;
                else
                    return true;
            }
        }
        public string YesNoLabel
        {
            get
            {
                if (IsVerifyOnly)
                    return GeneralResource.Yes;
                else
                    return GeneralResource.No;
            }
        }

        public string CWYesNoLabel
        {
            get
            {
                if (IsCW2Verify)
                    return GeneralResource.Yes;
                else
                    return GeneralResource.No;
            }
        }

        public string VerifyOnlyLabel
        {
            get { return GeneralResource.Label_VerifyOnly; }
        }
        public string EVNODORLabel
        {
            get { return GeneralResource.EVNODORAnchor; }
        }

        /// <summary>
        /// The service is looked up on every read, so the Plus lists always reflect its current
        /// state. Without a registered IPlusService the result is false.
        /// </summary>
        public bool IsPlusVersionEnabled
        {
            get
            {
                var plusService = getService<IPlusService>();
                if (plusService != null)
                    return plusService.Enabled;
                else
                    return false;               
            }
        }

		public Visibility EVNODORGroupVis
		{
			get
			{
                return Visibility.Visible;
            }
		}

        /// <summary>
        /// Passes EventArgs.Empty as the command parameter. Nothing here raises a notification for
        /// this property, so bound controls re-read it only when notified from elsewhere.
        /// </summary>
        public bool CalcEnabled
        {
            get
            {
                return CommandProvider.cmdCalculation.CanExecute(EventArgs.Empty);
            }
        }

		/// <summary>
		/// Each read returns a new HelpItems. The numbered lists pass 1 to 6 to the constructor,
		/// and the plain list uses the parameterless constructor.
		/// </summary>
		public HelpItems HelpItemList
		{
			get
			{
				return new HelpItems();
			}
		}
		public HelpItems HelpItemList1
		{
			get
			{
				return new HelpItems(1);
			}
		}
		public HelpItems HelpItemList2
		{
			get
			{
				return new HelpItems(2);
			}
		}
		public HelpItems HelpItemList3
		{
			get
			{
				return new HelpItems(3);
			}
		}
		public HelpItems HelpItemList4
		{
			get
			{
				return new HelpItems(4);
			}
		}
		public HelpItems HelpItemList5
		{
			get
			{
				return new HelpItems(5);
			}
		}
		public HelpItems HelpItemList6
		{
			get
			{
				return new HelpItems(6);
			}
		}

        #region ContactItems

        public string CountryContact_Label
        {
            get
            {
                return GeneralResource.MeldatorAddress;
            }
        }

        /// <summary>
        /// Built lazily on first read, then cached in _ContactItems, so later changes to the
        /// country contacts do not appear. A final N/A entry without an address is appended after
        /// the countries.
        /// </summary>
        public ObservableCollection<ContactItem> ContactItems
        {
            get
            {
                if (_ContactItems == null)
                {
                    _ContactItems = new ObservableCollection<ContactItem>();

                    foreach (IContactData curr in DalnonoContact.CountryContacts.Countries)
                    {
                        _ContactItems.Add(new ContactItem() { Country = GetCountryName(curr.CountryID), Address = curr.Address, FlagImage = GetImageSource(curr.CountryID) });
                    }
                    _ContactItems.Add(new ContactItem() { Country = GetCountryName("N/A"), Address = "", FlagImage = GetImageSource("NA") });
                }

                return _ContactItems;
            }
        }

        public ContactItem ContactItem
        {
            get
            {
                // When nothing has been selected, the sixth list entry is returned without being
                // stored. This needs at least six entries, or the indexer throws
                // ArgumentOutOfRangeException.
                if (_ContactItem == null)

                    return ContactItems[5];

                return _ContactItem;
            }
            set
            {
                if (value != _ContactItem)
                {
                    _ContactItem = value;

                    firePropertyChangedEvent("ContactItem");
                    // The address is read back through the getter after assignment. If the new
                    // value is null, the address of ContactItems[5] is sent to the merged report
                    // service. This happens only when that service is registered.
                    if (getService<IMergedReportService>() != null)
                        getService<IMergedReportService>().Address = this.ContactItem.Address;
                }
            }
        }
            
        #endregion
        /// <summary>
        /// The report commands are get-only auto-properties, so they can be assigned only in a
        /// constructor of this class, and they remain null if none assigns them.
        /// </summary>
        public ICommand cmdPDFReport
        {
            get;
        }

        public ICommand cmdXPSReport
        {
            get;
        }
        public ICommand cmdPreviewReport
        {
            get;
        }
        public ICommand cmdPrintReport
        {
            get;
        }
        public ICommand cmdDSTVEdit
        {
            get;
        }
    }
}
