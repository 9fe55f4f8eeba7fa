/*
 * Binds the ribbon's geometry, material and connector inputs to the current Position model. Most
 * properties read a value from Position's Geometry, ConstructiveSpec, HUC or anchor objects,
 * usually in millimetres, and their setters write back only when the value differs by more than
 * TOLERANCE, then call firePropertyChangedEvent with the names the view must re-read. Several
 * setters cascade into other values: BC and HC can switch the application type between Beam and
 * Slab_Lintel, LC caps A_L and recomputes Ac, and AL, A and AL2 keep A at least AL plus AL2. The
 * connector count is held between GetMaxEVNODORNumInBeam and MinEVNODORNum by getters that write
 * EVNODORCount, so the order in which the view reads them matters. The remaining members supply
 * localised labels, image paths, choice lists and entry-assembly information.
 */
using HDFrame.Measurement;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using Telerik.Windows.Controls;

using System.Windows;

using System.ComponentModel;
using System.Windows.Controls;




using EVNODOR.Contracts;
using EVNODOR.Windows.Commands;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// Täbs fuer Ribbonbar, enthaelt Userdaten.
    /// </summary>
    public sealed partial class RibbonViewModel : ViewModelBase, HDFrame.Common.IView, 
                                        ICalculationCalculatedListener, ICalculationServiceListener, 
                                        IServiceListener, ICalculationClearedListener, 
                                        ICalculationStartedListener, IDataErrorInfo
    {

        /// <summary>
        /// Exposes the HUC's U0 value in millimetres.
        /// </summary>
        public double E2
        {
            get
            {
                return Position.HUC.U0[Linear.mm];
            }
            set
            {
                // A value within TOLERANCE of the stored one neither writes the model nor raises
                // an event, so a binding that echoes the same number back does not trigger another
                // round of updates.
                if (Math.Abs(E2 - value) > TOLERANCE)
                {
                    Position.HUC.U0[Linear.mm] = value;
                    firePropertyChangedEvent("E2");
                }
            }

        }

        /// <summary>
        /// Derived from DeltaT rather than stored, and true when DeltaT is zero or negative.
        /// Setting true writes 0 and setting false writes 3, so a read after a set returns what was
        /// set. The setter raises its events even when the value does not change.
        /// </summary>
        public bool IsHoleInFormwork
        {
            get
            {
                return DeltaT <= 0;
            }

            set
            {
                DeltaT = value ? 0 : 3;
                firePropertyChangedEvent("IsHoleInFormwork");
                firePropertyChangedEvent("HoleYesNoLabel");
                firePropertyChangedEvent("Formwork_Image");
            }
        }

        /// <summary>
        /// Builds a pack URI to an embedded image whose file name ends in the current thread
        /// culture's two-letter language code in upper case. For example, culture de-DE gives a
        /// name ending in "DE.png". The first path is used when IsHoleInFormwork is true.
        /// </summary>
        public string Formwork_Image
        {
            get
            {
                CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                string imgOK = "/EVNODOR.Windows.Controls;component/Images/picMitSchalungsdurchdringung" + ci.TwoLetterISOLanguageName.ToUpper() + ".png";
                string imgNOK = "/EVNODOR.Windows.Controls;component/Images/picOhneSchalungsdurchdringung" + ci.TwoLetterISOLanguageName.ToUpper() + ".png";
                return IsHoleInFormwork ? imgOK : imgNOK;
            }
        }

        public string HoleYesNoLabel
        {
            get
            {
                return IsHoleInFormwork ? global::EVNODOR.ViewModel.Resources.GeneralResource.Yes : global::EVNODOR.ViewModel.Resources.GeneralResource.No;
            }
        }

        /// <summary>
        /// Builds a new list on each read. SelectedFormworkAccessories casts the selected index
        /// straight to EFormworkAccessories, so entry positions must line up with the enum's
        /// integer values.
        /// </summary>
        public List<string> FormworkAccessoriesList
        {
            get
            {
                // In verify-only mode with a 14 mm anchor diameter, the third entry is left out.
                // The diameter is a double, so it is compared within TOLERANCE instead of with ==.
                if (IsVerifyOnly && Math.Abs(Position.ConstructiveSpec.DAnker[Linear.mm] - 14) < TOLERANCE)
                    return new List<string>()
                    {
                        global::EVNODOR.ViewModel.Resources.GeneralResource.RSFANo, global::EVNODOR.ViewModel.Resources.GeneralResource.RSFA3905,
                    };

                return new List<string>()
                {
                    global::EVNODOR.ViewModel.Resources.GeneralResource.RSFANo, global::EVNODOR.ViewModel.Resources.GeneralResource.RSFA3905,
                    global::EVNODOR.ViewModel.Resources.GeneralResource.RSFANailingPlate
                };
            }
        }

        /// <summary>
        /// Index n becomes the EFormworkAccessories member whose integer value is n.
        /// </summary>
        public int SelectedFormworkAccessories
        {
            get
            {
                return (int)Position.ConstructiveSpec.FormworkAccessories;
            }
            set
            {
                if (SelectedFormworkAccessories != value)
                    Position.ConstructiveSpec.FormworkAccessories = (EFormworkAccessories)value;

                // Raised even when the index was unchanged, so the view always re-reads the value
                // after a set.
                firePropertyChangedEvent("SelectedFormworkAccessories");
            }
        }

        /// <summary>
        /// Disabled only when CorbelType is "M".
        /// </summary>
        public bool IsFormworkAccessoriesEnabled
        {
            get
            {
                return Position.ConstructiveSpec.CorbelType != "M";
            }
        }

        /// <summary>
        /// Besides storing Bcol, the setter refreshes the values that depend on it. The checks
        /// below run on every set, even when the width itself was not changed.
        /// </summary>
        public double BCol
        {
            get
            {
                return Position.Geometry.Bcol[Linear.mm];
            }
            set
            {
                if (Math.Abs(BCol - value) > TOLERANCE)
                {
                    Position.Geometry.Bcol[Linear.mm] = value;
                    firePropertyChangedEvent("BCol");
                }

                // For these three application types only Bcol is stored, and no connector limits
                // or stirrup flags are refreshed.
                if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam_Keyed_Joint || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab_Shear_Joint ||
                    Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Joist_Corbel)
                    return;

                // For a corbel that is being designed rather than only verified, a corbel width
                // that differs from the column width forces SeparateCorbelStirrup on. It is never
                // switched off here. The return skips the connector-count refresh below.
                if(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel && !IsVerifyOnly)
                {
                    if (Math.Abs(Position.Geometry.Bc[Linear.mm] - Position.Geometry.Bcol[Linear.mm]) > TOLERANCE)
                        Position.ConstructiveSpec.SeparateCorbelStirrup = true;

                    firePropertyChangedEvent("IsSeparateStirrup");
                    firePropertyChangedEvent("IsSeparateStirrupEnabled");
                    return;

                }

                // Raising MaxEVNODORNum, then MinEVNODORNum, then EVNODORCount lets the view
                // re-read both limits, whose getters clamp the count, before it reads the count
                // they adjusted.
                firePropertyChangedEvent("MaxEVNODORNum");
                firePropertyChangedEvent("MinEVNODORNum");
                firePropertyChangedEvent("EVNODORCount");

            }
        }

        public double HCol
        {
            get
            {
                return Position.Geometry.Hcol[Linear.mm];
            }
            set
            {
                if (Math.Abs(HCol - value) > TOLERANCE)
                {
                    Position.Geometry.Hcol[Linear.mm] = value;
                    firePropertyChangedEvent("HCol");
                }
            }
        }

        /// <summary>
        /// Text form of L1col. A negative stored value stands for unbounded and is shown as "∞";
        /// otherwise the value is rounded to whole millimetres, so 1500.4 shows as "1500".
        /// </summary>
        public string L1Col
        {
            get
            {
                return Position.Geometry.L1col[Linear.mm] < 0 ? "∞" : Position.Geometry.L1col[Linear.mm].ToString("F0");
            }
            set
            {
                // The new text is compared with the formatted text, not the stored number. Typing
                // "1500.4" while "1500" is shown therefore still stores 1500.4.
                if (L1Col != value)
                {
                    double tryValue;
                    // Parsing uses the current culture, so under de-DE "2,5" gives 2.5. Any text
                    // that does not parse, including "∞" itself, stores -1, which the getter shows
                    // as "∞" again.
                    if (double.TryParse(value, out tryValue))
                        Position.Geometry.L1col[Linear.mm] = tryValue;
                    else
                        Position.Geometry.L1col[Linear.mm] = -1;

                    firePropertyChangedEvent("L1Col");
                }
            }
        }

        /// <summary>
        /// Same scheme as L1Col, applied to L2col.
        /// </summary>
        public string L2Col
        {
            get
            {
                return Position.Geometry.L2col[Linear.mm] < 0 ? "∞" : Position.Geometry.L2col[Linear.mm].ToString("F0");
            }
            set
            {
                if (L2Col != value)
                {
                    double tryValue;
                    if (double.TryParse(value, out tryValue))
                        Position.Geometry.L2col[Linear.mm] = tryValue;
                    else
                        Position.Geometry.L2col[Linear.mm] = -1;

                    firePropertyChangedEvent("L2Col");
                }
            }
        }

        public double BC
        {
            get
            {
                return Position.Geometry.Bc[Linear.mm];
            }
            set
            {
                if (Math.Abs(BC - value) > TOLERANCE)
                {
                    Position.Geometry.Bc[Linear.mm] = value;
                    // B_L follows Bc at 80 mm less. For example, Bc = 300 gives B_L = 220, which
                    // overwrites any B_L entered earlier.
                    Position.Geometry.B_L[Linear.mm] = Position.Geometry.Bc[Linear.mm] - 80d;
                    firePropertyChangedEvent("B_L");

                    // Outside a corbel being designed, the connector limits depend on Bc and are
                    // re-read. For such a corbel, the separate stirrup flag is set instead when Bc
                    // and Bcol differ by more than 0.1 mm.
                    if (Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Corbel || IsVerifyOnly)
                    {
                        firePropertyChangedEvent("MaxEVNODORNum");
                        firePropertyChangedEvent("MinEVNODORNum");
                        firePropertyChangedEvent("EVNODORCount");
                    }
                    else
                    {
                        if (Math.Abs(Position.Geometry.Bc[Linear.mm] - Position.Geometry.Bcol[Linear.mm]) > 0.1)
                            Position.ConstructiveSpec.SeparateCorbelStirrup = true;

                        firePropertyChangedEvent("IsSeparateStirrup");
                        firePropertyChangedEvent("IsSeparateStirrupEnabled");
                    }


                    // The width-to-height ratio switches between Beam and Slab_Lintel in both
                    // directions. With HC = 200, BC = 800 gives 4 and turns a Beam into
                    // Slab_Lintel, while BC = 790 gives 3.95 and turns Slab_Lintel back into Beam.
                    // An HC of 0 gives an infinite ratio for a positive BC, which counts as 4 or
                    // more. Other application types are left unchanged.
                    if (BC / HC >= 4 && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam)
                    {
                        Position.ConstructiveSpec.ApplicationTyp = EApplicationTyp.Slab_Lintel;
                        firePropertyChangedEvent("SelectedApplicationTyp");
                        firePropertyChangedEvent("BeamSlabHeader");
                    }
                    else if (BC / HC < 4 && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab_Lintel)
                    {
                        Position.ConstructiveSpec.ApplicationTyp = EApplicationTyp.Beam;
                        firePropertyChangedEvent("SelectedApplicationTyp");
                        firePropertyChangedEvent("BeamSlabHeader");
                    }
                    else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam_Keyed_Joint)
                    {
                        Position.Geometry.BP[Linear.mm] = Position.Geometry.Bc[Linear.mm] + 10;
                        firePropertyChangedEvent("BP");
                    }

                    firePropertyChangedEvent("BC");
                }
            }
        }

        /// <summary>
        /// Height counterpart of BC; a change can likewise switch the application type.
        /// </summary>
        public double HC
        {
            get
            {
                return Position.Geometry.Hc[Linear.mm];
            }
            set
            {
                if (Math.Abs(HC - value) > TOLERANCE)
                {
                    Position.Geometry.Hc[Linear.mm] = value;

                    // Same ratio rule as in BC, evaluated with the new height. For example, BC =
                    // 800 and an HC lowered from 250 to 200 raises the ratio from 3.2 to 4.
                    if (BC/HC >= 4 && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam)
                    {
                        Position.ConstructiveSpec.ApplicationTyp = EApplicationTyp.Slab_Lintel;
                        firePropertyChangedEvent("SelectedApplicationTyp");
                        firePropertyChangedEvent("BeamSlabHeader");
                    }
                    else if(BC/HC < 4 && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab_Lintel)
                    {
                        Position.ConstructiveSpec.ApplicationTyp = EApplicationTyp.Beam;
                        firePropertyChangedEvent("SelectedApplicationTyp");
                        firePropertyChangedEvent("BeamSlabHeader");
                    }
                    else if(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam_Keyed_Joint)
                    {
                        Position.Geometry.HP[Linear.mm] = Position.Geometry.Hc[Linear.mm] + 10;
                    }

                    firePropertyChangedEvent("HC");
                    // CorbelType is announced after every accepted height change.
                    firePropertyChangedEvent("CorbelType");
                }
            }
        }

        public double LC
        {
            get
            {
                return Position.Geometry.Lc[Linear.mm];
            }
            set
            {
                if (Math.Abs(LC - value) > TOLERANCE)
                {
                    Position.Geometry.Lc[Linear.mm] = value;
                    firePropertyChangedEvent("LC");

                    // A_L is capped at Lc - 100. When it is lowered, Ac is recomputed as Lc - 40 -
                    // (Lc - 100)/2. For example, Lc = 400 with A_L = 350 gives A_L = 300 and Ac =
                    // 400 - 40 - 150 = 210. If A_L already fits, Ac keeps its value.
                    if (Position.Geometry.Lc[Linear.mm] - 100 < Position.Geometry.A_L[Linear.mm])
                    {
                        Position.Geometry.A_L[Linear.mm] = Position.Geometry.Lc[Linear.mm] - 100;
                        
                        Position.Geometry.Ac[Linear.mm] = Position.Geometry.Lc[Linear.mm] - 40 - (Position.Geometry.Lc[Linear.mm] - 100) / 2;
                        
                        firePropertyChangedEvent("AC");
                        firePropertyChangedEvent("A_L");
                    }
                }
            }
        }

        public double EVNODOR
        {
            get
            {
                return Position.Geometry.Evnodor[Linear.mm];
            }
            set
            {
                if (Math.Abs(this.EVNODOR - value) > TOLERANCE)
                {
                    Position.Geometry.Evnodor[Linear.mm] = value;
                    firePropertyChangedEvent("EVNODOR");
                }
            }
        }

        public double LSC
        {
            get
            {
                return Position.Geometry.Lsc[Linear.mm];
            }
            set
            {
                if (Math.Abs(LSC - value) > TOLERANCE)
                {
                    Position.Geometry.Lsc[Linear.mm] = value;
                    firePropertyChangedEvent("LSC");
                }
            }
        }

        /// <summary>
        /// Direct access to B_L. The BC setter overwrites this value with Bc - 80 whenever the
        /// width changes.
        /// </summary>
        public double BL
        {
            get
            {
                return Position.Geometry.B_L[Linear.mm];
            }
            set
            {
                if (Math.Abs(BL - value) > TOLERANCE)
                {
                    Position.Geometry.B_L[Linear.mm] = value;
                    firePropertyChangedEvent("BL");
                }
            }
        }

        public double AL
        {
            get
            {
                return Position.Geometry.A_L[Linear.mm];
            }
            set
            {
                if (Math.Abs(AL - value) > TOLERANCE)
                {
                    Position.Geometry.A_L[Linear.mm] = value;
                    firePropertyChangedEvent("AL");

                    // For IsBeamOrSlap, A is kept at least AL + AL2 and is only raised here. With
                    // A = 500 and AL2 = 100, setting AL to 450 exceeds 400, so A becomes 550. The
                    // model field is written directly, bypassing the A setter and its own check.
                    if (IsBeamOrSlap && value > A - AL2)
                    {
                        Position.Geometry.A[Linear.mm] = value + AL2;
                        firePropertyChangedEvent("A");
                    }
                }
            }
        }

        public double DL
        {
            get
            {
                return Position.Geometry.D_L[Linear.mm];
            }
            set
            {
                if (Math.Abs(DL - value) > TOLERANCE)
                {
                    Position.Geometry.D_L[Linear.mm] = value;
                    firePropertyChangedEvent("DL");
                }
            }
        }

        public double AC
        {
            get
            {
                return Position.Geometry.Ac[Linear.mm];
            }
            set
            {
                if (Math.Abs(AC - value) > TOLERANCE)
                {
                    Position.Geometry.Ac[Linear.mm] = value;
                    firePropertyChangedEvent("AC");
                    firePropertyChangedEvent("CorbelType");
                }
            }
        }

        public double A
        {
            get
            {
                return Position.Geometry.A[Linear.mm];
            }
            set
            {
                if (Math.Abs(A - value) > TOLERANCE)
                {
                    Position.Geometry.A[Linear.mm] = value;
                    firePropertyChangedEvent("A");

                    // The reverse of the rule in AL: shrinking A below AL + AL2 lowers AL to A -
                    // AL2. For example, AL = 450 and AL2 = 100 with A set to 520 give AL = 420.
                    if (IsBeamOrSlap && value < AL + AL2)
                    {
                        Position.Geometry.A_L[Linear.mm] = value - AL2;
                        firePropertyChangedEvent("AL");
                    }

                }
            }
        }

        public double AL2
        {
            get
            {
                return Position.Geometry.A_L2[Linear.mm];
            }
            set
            {
                if (Math.Abs(AL2 - value) > TOLERANCE)
                {
                    Position.Geometry.A_L2[Linear.mm] = value;
                    firePropertyChangedEvent("AL2");

                    // Same rule as in AL: raising AL2 beyond A - AL raises A to AL + AL2. AL
                    // itself is never changed from here.
                    if (IsBeamOrSlap && value > A - AL)
                    {
                        Position.Geometry.A[Linear.mm] = value + AL;
                        firePropertyChangedEvent("A");
                    }
                }
            }
        }

        /// <summary>
        /// The connector count. MaxEVNODORNum and MinEVNODORNum clamp it through this setter, so
        /// their reads also raise this property's change event.
        /// </summary>
        public int EVNODORCount
        {
            get
            {
                return Position.ConstructiveSpec.EVNODORProvNum;
            }
            set
            {
                if (EVNODORCount != value)
                {
                    Position.ConstructiveSpec.EVNODORProvNum = value;
                    firePropertyChangedEvent("EVNODORCount");
                }
            }
        }

        public int MaxEVNODORNum
        {
            get
            { 
                // Recomputed from the current Position on every read; nothing is cached.
                int maxVal = GetMaxEVNODORNumInBeam(Position);

                // This getter has a side effect: it lowers EVNODORCount to the maximum that fits. Read
                // MinEVNODORNum after this one, because whichever is read last wins when the minimum
                // exceeds the maximum.
                if (maxVal < EVNODORCount)
                    EVNODORCount = maxVal;

                return maxVal;
            }
        }

        public int MinEVNODORNum
        {
            get
            {                
                double Bc = Position.Geometry.Bc[Linear.mm];
                double DAnker = Position.ConstructiveSpec.DAnker[Linear.mm];
                double MinSK = Position.CvEVNODORMinSK;
                double Ap = 300;
                // One connector more than the number of 300 mm gaps needed to span the width left
                // after two edge distances and one anchor diameter. With Bc = 400, MinSK = 50 and
                // DAnker = 20, (400 - 100 - 20)/300 = 0.93 rounds up to 1, giving 2. A width below
                // 2·MinSK + DAnker gives a non-positive quotient, and then the result can be 1 or
                // lower.
                int NumMin = (int)Math.Ceiling(((Bc - 2 * MinSK - DAnker) / Ap)) + 1;

                // Any EVNODORLayer other than 1, including 0, adds two connectors to the minimum.
                int returnVal = Position.ConstructiveSpec.EVNODORLayer == 1 ? NumMin : NumMin + 2;

                // This getter has a side effect: it raises EVNODORCount to the minimum through the
                // EVNODORCount setter, which fires its own change event, so reading it changes the
                // model.
                if (returnVal > EVNODORCount)
                    EVNODORCount = returnVal;

                return returnVal;
            }
        }

        /// <summary>
        /// Largest connector count that fits across Bc: the usable width between the edge distances
        /// vs is divided by the anchor diameter plus the clear spacing evnodorBS, then multiplied by
        /// EVNODORLayer. EVNODORLayer = 0 returns 0.
        /// </summary>
        public int GetMaxEVNODORNumInBeam(IPosition Pos)
        {

            #region GetMaxEVNODORNumInBeam()
            double BC = Pos.Geometry.Bc[Linear.mm];
            double Bcol = Pos.Geometry.Bcol[Linear.mm];
            double Thread = Pos.EVNODORAnchor.Thread;
            double E = Pos.EVNODORAnchor.E_EVNODOR;
            double F = Pos.EVNODORAnchor.F_EVNODOR;
            double G = Pos.EVNODORAnchor.G_EVNODOR;
            // Head "V" takes F as the anchor diameter, and every other head takes G.
            double AnkerD = Pos.ConstructiveSpec.Head == "V" ? F : G;
            double MinSK = Pos.CvEVNODORMinSK;
            // The edge distance MinSK is reduced by half of the amount by which AnkerD exceeds
            // Thread. MinSK = 50, Thread = 20 and AnkerD = 30 give vs = 45.
            double vs = MinSK - ((AnkerD - Thread) / 2);

            // The clear spacing is the larger of 20 minus that excess and Thread minus that
            // excess. With Thread = 20 and AnkerD = 30, both give 10.
            double evnodorBS = Math.Max(20 - (AnkerD - Thread), Thread - (AnkerD - Thread));
            // For a corbel whose type is not "M", the spacing is raised to at least E. In every
            // other case it is only kept from going negative.
            if ((Pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel &&
                Pos.ConstructiveSpec.CorbelType == "M") ||
                Pos.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Corbel)
                evnodorBS = Math.Max(evnodorBS, 0);
            else
                evnodorBS = Math.Max(evnodorBS, E);

            double dColReDs = Pos.ConstructiveSpec.ColReDs[Linear.mm];
            double Cnom = Pos.ConstructiveSpec.Cnom[Linear.mm];
            double dSw = Pos.ConstructiveSpec.Dsw[Linear.mm];
            // lsw is 4·dSw below 20 mm and 7·dSw from 20 mm up, so dSw = 12 gives 48 and dSw = 20
            // gives 140.
            double lsw = dSw < 20 ? 4 * dSw : 7 * dSw;
            // BR adds cover, stirrup diameter, half of lsw and half of dColReDs, minus (lsw/2 -
            // dColReDs/2) scaled by sin 45° ≈ 0.707. Cnom = 30, dSw = 10 and dColReDs = 16 give 30
            // + 10 + 20 - 12·0.707 + 8 ≈ 59.5.
            double BR = Cnom + dSw + (lsw / 2) - ((lsw / 2) - (dColReDs / 2)) * Math.Sin(Math.PI / 4) + (dColReDs / 2);

            // Applies only to Corbel and Column_Beam. When BR exceeds the overhang (Bcol - BC)/2
            // plus MinSK, vs becomes BR minus that overhang. With Bcol = BC the overhang is 0, so
            // BR = 59.5 against MinSK = 50 makes vs = 59.5.
            if (BR > ((Bcol - BC) / 2) + MinSK && (Pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Corbel || Pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Column_Beam))
                vs = BR - ((Bcol - BC) / 2);

            // n anchors need n diameters and n - 1 gaps, so one gap is added back before dividing.
            // BC = 300, vs = 45, AnkerD = 30 and a spacing of 10 give floor(220/40) = 5. A narrow
            // width can make the count zero or negative.
            int maxNum = (int)Math.Floor((BC - 2 * vs + evnodorBS) / (AnkerD + evnodorBS));

            int returnVal = Pos.ConstructiveSpec.EVNODORLayer;

            return maxNum*returnVal;
            #endregion
        }

        /// <summary>
        /// Kept in the selectedFlagIndex field rather than in Position. Every set, even of the same
        /// index, refreshes the flag image and tooltip text.
        /// </summary>
        public int SelectedFlagIndex
        {
            get
            {
                return selectedFlagIndex;
            }
            set
            {
                selectedFlagIndex = value;
                firePropertyChangedEvent("SelectedFlagIndex");
                firePropertyChangedEvent("FlagImage");
                firePropertyChangedEvent("FlagText");
            }
        }
        /// <summary>
        /// Indices 0 to 3 each select one flag image, and any other index gives an empty path.
        /// </summary>
        public string FlagImage
        {
            get
            {
                switch (SelectedFlagIndex)
                {
                    case 0: return "/EVNODOR.Windows.Controls;component/Images/Flag/Germany32.png"; // ger
                    case 1: return "/EVNODOR.Windows.Controls;component/Images/Flag/United-Kingdom32.png"; // grb
                    case 2: return "/EVNODOR.Windows.Controls;component/Images/Flag/France32.png"; // fra                    
                    case 3: return "/EVNODOR.Windows.Controls;component/Images/Flag/Netherlands32.png"; // ned
                    default: return "";
                }
            }
        }

        /// <summary>
        /// Uses the same index mapping as FlagImage, with an empty string for any other index.
        /// </summary>
        public string FlagText
        {
            get
            {
                switch (SelectedFlagIndex)
                {
                    case 0: return global::EVNODOR.ViewModel.Resources.MenuResource.ToolTipGER;
                    case 1: return global::EVNODOR.ViewModel.Resources.MenuResource.ToolTipGRB;
                    case 2: return global::EVNODOR.ViewModel.Resources.MenuResource.ToolTipFRA;
                    case 3: return global::EVNODOR.ViewModel.Resources.MenuResource.ToolTipNED;
                    default: return "";
                }
            }
        }

        public string AppName
        {
            get
            {
                // Reads the first AssemblyDescriptionAttribute of the entry assembly. Index 0 is
                // read without a length check, so the attribute is expected to be present. When
                // there is no entry assembly, the null-conditional operators leave name null and
                // the result is "EVNODOR " with nothing after it.
                string name = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly()
                    ?.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0])?.Description;
                
                string res = "EVNODOR " + name;

                return res;
            }

        }

        public string Release
        {
            get
            {
                // The version comes from the entry assembly; when there is none, the interpolation
                // leaves that part empty.
                return $"Release {Assembly.GetEntryAssembly()?.GetName().Version} - © 2026 Northwind Structures GmbH";
            }
        }

        public string Creators
        {
            get
            {
                return global::EVNODOR.ViewModel.Resources.MenuResource.CreatorsOfTheProgram;
            }
        }

        public string Disclaimer
        {
            get
            {
                return global::EVNODOR.ViewModel.Resources.MenuResource.Disclaimer;
            }
        }

        public string DisclaimerTitle
        {
            get
            {
                return global::EVNODOR.ViewModel.Resources.MenuResource.DisclaimerTitle;
            }
        }

        public string Licence
        {
            get
            {
                return global::EVNODOR.ViewModel.Resources.MenuResource.Licence;
            }
        }

        public string EVNODORProgramName
        {
            get
            {
                return global::EVNODOR.ViewModel.Resources.MenuResource.EVNODORProgramName;
            }
        }

        public Uri LogPdfSource
        {
            get
            {
                // The path is built from the entry assembly's folder, and new Uri then needs it to
                // be absolute.
                var change_logPath = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);

                CultureInfo ci = Thread.CurrentThread.CurrentCulture;
                // Only the exact culture name de-DE selects the _DE file. Every other name,
                // including en-GB, falls through to the _EN file.
                switch (ci.Name)
                {
                    case "de-DE": change_logPath += "\\Log\\Log-EVNODOR_DE.pdf"; break;
                    case "en-GB": change_logPath += "\\Log\\Log-EVNODOR_EN.pdf"; break;
                    default: change_logPath += "\\Log\\Log-EVNODOR_EN.pdf"; break;
                }

                return new Uri(change_logPath);
            }
        }

        public string ChangeLog_Label
        {
            get
            {
                return global::EVNODOR.ViewModel.Resources.MenuResource.Changelog;
            }
        }

        public List<string> ConcreteList
        {
            get
            {
                // Returns the shared cList instance itself, the same list SupportMatList copies
                // from.
                return cList;
            }
        }

        public List<string> BstList
        {
            get
            {
                return bstList;
            }
        }
        
        public List<string> CPList
        {
            get
            {
                // Joist_Corbel offers the GV and FV sleeves and Slab_Shear_Joint only FV. Every
                // other type adds A4 as a third choice, and a new list is built on each read.
                if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Joist_Corbel)
                {
                    return new List<string>()
                    {
                        global::EVNODOR.ViewModel.Resources.GeneralResource.CPSleeveGV,
                        global::EVNODOR.ViewModel.Resources.GeneralResource.CPSleeveFV,
                    };
                }
                if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab_Shear_Joint)
                {
                    return new List<string>()
                    {
                        global::EVNODOR.ViewModel.Resources.GeneralResource.CPSleeveFV,
                    };
                }

                return new List<string>()
                {
                    global::EVNODOR.ViewModel.Resources.GeneralResource.CPSleeveGV,
                    global::EVNODOR.ViewModel.Resources.GeneralResource.CPSleeveFV,
                    global::EVNODOR.ViewModel.Resources.GeneralResource.CPSleeveA4
                };
            }
        }

        public List<string> HucScrewClassList
        {
            get
            {
                // The screw classes depend on the HUC's sleeve string. "A4" gives the three A4
                // grades and "gv" leaves out 10.9. Any other value, including null, gets all four
                // numeric classes.
                if (Position.HUC.CPSleeve == "A4")
                {
                    return new List<string>()
                            {
                                "A4-50",
                                "A4-70",
                                "A4-80",
                            };

                }

                if (Position.HUC.CPSleeve == "gv")
                {
                    return new List<string>()
                    {
                                "4.6",
                                "5.6",
                                "8.8"
                    };
                }

                return new List<string>()
                            {
                                "4.6",
                                "5.6",
                                "8.8",
                                "10.9",
                            };
            }
        }

        public List<string> SupportMatList
        {
            get
            {
                // UserDef comes first, followed by the cList entries in their order, in a fresh
                // list so that cList itself is not changed.
                List<string> l = new List<string>
                {
                    global::EVNODOR.ViewModel.Resources.GeneralResource.UserDef
                };
                l.AddRange(cList);

                return l;
            }
        }

        public string SupportMat
        {
            get
            {
                return supportmat;
            }
            set
            {

                if (SupportMat != value)
                {
                    supportmat = value;

                    // Any choice other than UserDef derives the bearing pressure. The two
                    // characters at positions 1 and 2 of the name are parsed as a strength f, so
                    // the entry must have at least three characters and a number there. The value
                    // stored is 0.85·f/1.5 rounded to two decimals: f = 30 gives 17.00 and f = 25
                    // gives 14.17.
                    if (supportmat != global::EVNODOR.ViewModel.Resources.GeneralResource.UserDef)
                    {
                        double f = double.Parse(supportmat.Substring(1, 2));
                        double beta = 0.85;
                        double sd = beta * f / 1.5;
                        Position.ConstructiveSpec.MaxBearingPressure[global::HDFrame.Measurement.Distributedload.N_mm2] = Math.Round(sd, 2);
                        firePropertyChangedEvent("MaxSigma");
                    }

                    // Choosing UserDef keeps the last MaxSigma and only makes its field editable.
                    firePropertyChangedEvent("IsMaxSigmaEnabled");
                    firePropertyChangedEvent("SupportMat");
                }
            }
        }

        public double MaxSigma
        {
            get
            {
                return Position.ConstructiveSpec.MaxBearingPressure[global::HDFrame.Measurement.Distributedload.N_mm2];
            }
            set
            {
                if (Math.Abs(MaxSigma - value) > TOLERANCE)
                {
                    Position.ConstructiveSpec.MaxBearingPressure[global::HDFrame.Measurement.Distributedload.N_mm2] = value;
                    firePropertyChangedEvent("MaxSigma");
                }
            }
        }

        public bool IsMaxSigmaEnabled
        {
            get
            {
                if (supportmat == global::EVNODOR.ViewModel.Resources.GeneralResource.UserDef)
                    return true;

                return false;
            }
        }

        public List<string> ExpositionklasseList
        {
            get
            {
                return expoList;
            }
        }

        /// <summary>
        /// The index is cast to EExposureClass.
        /// </summary>
        public int Expositionsklasse
        {
            get
            {
                return (int)Position.ConstructiveSpec.Expositionsklasse;
            }
            set
            {
                // Any change resets Cnom to the MinCvBst value read after the new class is stored,
                // which discards a cover typed earlier, and then refreshes Cover and its enabled
                // state.
                if (Expositionsklasse != value)
                {
                    Position.ConstructiveSpec.Expositionsklasse = (EExposureClass)value;
                    double x = Position.ConstructiveSpec.MinCvBst;
                    Position.ConstructiveSpec.Cnom[Linear.mm] = x;
                    firePropertyChangedEvent("Cover");
                    firePropertyChangedEvent("IsCoverEnabled");
                    firePropertyChangedEvent("Expositionsklasse");
                }
            }
        }

        public bool IsCoverEnabled
        {
            get
            {
                // Editing the cover is enabled only when the class index is 0.
                if (Expositionsklasse == 0)
                {
                    return true;
                }
                return false;
            }
        }

        public string BondLabel_1
        {
            get
            {
                return global::EVNODOR.ViewModel.Resources.GeneralResource.BondCondition1;
            }
        }

        public string BondLabel_2
        {
            get
            {
                return global::EVNODOR.ViewModel.Resources.GeneralResource.BondCondition2;
            }
        }

        public string SelectedBst
        {
            get
            {
                // For Beam_Keyed_Joint, Joist_Corbel and Slab_Shear_Joint the material is held by
                // the HUC, and for every other type by the anchor. Getter and setter use the same
                // three-way test, so a value is stored where it is read back.
                return Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam_Keyed_Joint || 
                       Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Joist_Corbel || 
                       Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab_Shear_Joint
                    ? Position.HUC.Material : Position.EVNODORAnchor.Material;
            }
            set
            {
                if (SelectedBst != value)
                {
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam_Keyed_Joint || 
                        Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Joist_Corbel ||
                        Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Slab_Shear_Joint)
                        Position.HUC.Material = value;
                    else
                        Position.EVNODORAnchor.Material = value;

                    // On a keyed joint, choosing "B500B NR" forces the A4 sleeve. Other materials
                    // leave the sleeve as it is.
                    if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam_Keyed_Joint)
                    {
                        if (Position.HUC.Material == "B500B NR")
                            Position.HUC.CPSleeve = "A4";

                        firePropertyChangedEvent("Selected_CPSleeve");
                    }

                    firePropertyChangedEvent("SelectedBst");
                }
            }
        }

        public bool IsBstEnabled
        {
            get
            {
                // Always enabled for Beam_Keyed_Joint and never for Slab_Shear_Joint. For every
                // other type it is enabled only up to a 14 mm anchor diameter.
                return Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Beam_Keyed_Joint ||
                    (Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Slab_Shear_Joint && Position.ConstructiveSpec.DAnker[Linear.mm] <= 14);
            }
        }

        public bool IsKeyedJoint
        {
            get
            {
                // CorbelType "T" counts as both a keyed and a shear joint, while "K" counts as
                // keyed only.
                return Position.ConstructiveSpec.CorbelType == "K" || Position.ConstructiveSpec.CorbelType == "T";
            }
        }

        public bool IsShearJoint
        {
            get
            {
                return Position.ConstructiveSpec.CorbelType == "T";
            }
        }

        public string ConcreteName
        {
            get
            {
                return Position.ConstructiveSpec.Concrete;
            }
            set
            {
                if (ConcreteName != value)
                {
                    Position.ConstructiveSpec.Concrete = value;

                    firePropertyChangedEvent("ConcreteName");
                }
            }
        }


        public string Cover
        {
            get
            {
                // For class Others the stored Cnom is shown as entered. For every other class the
                // getter itself resets Cnom to MinCvBst when they differ, so reading the value
                // writes the model. The "#" format rounds to whole millimetres, turning 35.6 into
                // "36", and shows 0 as an empty string.
                if (Position.ConstructiveSpec.Expositionsklasse == EExposureClass.Others)
                    return Position.ConstructiveSpec.Cnom[Linear.mm].ToString("#");
                else
                {
                    if (Math.Abs(Position.ConstructiveSpec.Cnom[Linear.mm] - Position.ConstructiveSpec.MinCvBst) > TOLERANCE)
                        Position.ConstructiveSpec.Cnom[Linear.mm] = Position.ConstructiveSpec.MinCvBst;

                    return Position.ConstructiveSpec.Cnom[Linear.mm].ToString("#");
                }
            }
            set
            {
                // Text that does not parse is ignored without an event. A parsed value replaces
                // Cnom with a new measurement object from FactoryService instead of writing into
                // the existing one.
                if (double.TryParse(value, out double val))
                {
                    IMeasurementProperty<Linear> tmp = FactoryService.createMeasurementProperty<Linear>("Cnom");
                    tmp[Linear.mm] = val;
                    Position.ConstructiveSpec.Cnom = tmp;
                    firePropertyChangedEvent("Cover");
                }
            }
        }

        public string BondconditionLabel
        {
            get
            {
                return global::EVNODOR.ViewModel.Resources.GeneralResource.BondCondition;
            }
        }

        public bool IsBondGood
        {
            get
            {
                // Bond condition 0 counts as good. Setting false stores 1, so any stored value
                // other than 0 reads as not good.
                return Position.ConstructiveSpec.BondCondition == 0;
            }
            set
            {
                if (IsBondGood != value)
                {
                    Position.ConstructiveSpec.BondCondition = value ? 0 : 1;
                    firePropertyChangedEvent("IsBondGood");
                }
            }
        }

        /// <summary>
        /// Writes the same BondCondition field as IsBondGood, but each setter announces only its
        /// own property name.
        /// </summary>
        public int SelectedBondcondition
        {
            get
            {
                return Position.ConstructiveSpec.BondCondition;
            }
            set
            {
                if (SelectedBondcondition != value)
                {
                    Position.ConstructiveSpec.BondCondition = value;

                    firePropertyChangedEvent("SelectedBondcondition");
                }
            }
        }


        /// <summary>
        /// Stored as 1 or 0 in ReducedDeltaCdev.
        /// </summary>
        public bool IsReducedCdev
        {
            get
            {
                return Position.ConstructiveSpec.ReducedDeltaCdev == 1;
            }
            set
            {
                if (IsReducedCdev != value)
                {
                    // Toggling the flag resets Cnom to MinCvBst, discarding a typed cover, and
                    // refreshes Cover.
                    Position.ConstructiveSpec.ReducedDeltaCdev = value ? 1 : 0;
                    double x = Position.ConstructiveSpec.MinCvBst;
                    Position.ConstructiveSpec.Cnom[Linear.mm] = x;
                    firePropertyChangedEvent("Cover");
                    firePropertyChangedEvent("IsReducedCdev");
                }
            }
        }

        public bool UseElastomerlager
        {
            get
            {
                return Position.ConstructiveSpec.UseElastomerlager;
            }
            set
            {
                if (UseElastomerlager != value)
                {
                    Position.ConstructiveSpec.UseElastomerlager = value;
                    firePropertyChangedEvent("UseElastomerlager");
                }
            }
        }

        public bool IsHedGT02Fed
        {
            get
            {
                return Position.ConstructiveSpec.IsObstructedBearing;
            }
            set
            {
                if (IsHedGT02Fed != value)
                {
                    Position.ConstructiveSpec.IsObstructedBearing = value;
                    firePropertyChangedEvent("IsHedGT02Fed");

                    // Turning the flag on raises Hed to at least 20 % of Fed: Fed = 100 kN with
                    // Hed = 10 kN gives Hed = 20 kN. A Hed already at or above that value, or
                    // turning the flag off, leaves Hed unchanged.
                    if (Position.ConstructiveSpec.IsObstructedBearing && Position.DesignLoad.Hed[HDFrame.Measurement.Pointload.kN] < 0.2*Position.DesignLoad.Fed[HDFrame.Measurement.Pointload.kN])
                    {
                        Position.DesignLoad.Hed[HDFrame.Measurement.Pointload.kN] = 0.2 * Position.DesignLoad.Fed[HDFrame.Measurement.Pointload.kN];
                        firePropertyChangedEvent("HED");
                    }
                }
            }
        }

        public bool IsSeparateStirrup
        {
            get
            {
                return Position.ConstructiveSpec.SeparateCorbelStirrup;
            }
            set
            {
                if (IsSeparateStirrup != value)
                {
                    Position.ConstructiveSpec.SeparateCorbelStirrup = value;

                    firePropertyChangedEvent("IsSeparateStirrup");
                }
            }
        }

        /// <summary>
        /// The separate stirrup can be toggled only when the corbel and column widths match within
        /// TOLERANCE and CorbelType is "M". When the widths differ, the BC and BCol setters may
        /// already have forced the stirrup on.
        /// </summary>
        public bool IsSeparateStirrupEnabled
        {
            get
            {
                return Math.Abs(Position.Geometry.Bc[Linear.mm] - Position.Geometry.Bcol[Linear.mm]) < TOLERANCE && Position.ConstructiveSpec.CorbelType == "M";
            }
        }
    }
}
