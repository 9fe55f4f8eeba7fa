/*
 * Handles the ribbon's selectors for the application type and for the DSTV beam connection: type,
 * profile series and height, bolt grid, bolt diameter, spacing and class. The two top-level
 * setters, SelectedApplicationTyp and SelectedDSTVTyp, work on a clone of Position. They apply
 * fixed defaults for the chosen type, clear stale results, assign the clone to
 * ViewController.Model, and then raise change notifications by name. The finer setters write
 * straight into Position.HUC and notify their own name plus SelectedDstvConnect. Several option
 * lists are computed from other values (ProfilHightList from ProfilReihe and DstvTyp, ScrewWList
 * from DSTVScrewM and DSTVAnz, ScrewClassList from CPSleeve and IsBiegesteife), so changing a
 * source value has to re-announce the lists that depend on it.
 */
using System;
using System.Collections.Generic;
using HDFrame.Common;
using HDFrame.Data;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using System.Linq;
using EVNODOR.DataSet;
using EVNODOR.ViewModel.Resources;

namespace EVNODOR.ViewModel
{
  public sealed partial class RibbonViewModel : ViewModelBase, IView, ICalculationCalculatedListener,
    ICalculationServiceListener
  {
    /// <summary>
    /// Maps the model's application type to a selector index from 0 to 5. Any type outside these
    /// six, RCColumn for example, reads as 0, the same index as OutRigger.
    /// </summary>
    public int SelectedApplicationTyp
    {
      get
      {
        switch (this.Position.ConstructiveSpec.ApplicationTyp)
        {
          case EApplicationTyp.OutRigger:
            return 0;
          case EApplicationTyp.TransitionPlate:
            return 1;
          case EApplicationTyp.HeavyLoadWallConsoleDirect:
            return 2;
          case EApplicationTyp.HangingOutRccol:
            return 3;
          case EApplicationTyp.FrameWithoutSoffit:
            return 4;
          case EApplicationTyp.SolidRccolHuc:
            return 5;
          default:
            return 0;
        }
      }
      set
      {
        // The comparison runs through the getter, so choosing index 0 while the model holds an
        // unmapped type returns early and leaves that type in place.
        if (this.SelectedApplicationTyp == value)
          return;
        // All edits go to a copy. They reach the view model only when the copy is assigned to
        // ViewController.Model below, so the old position stays untouched until then.
        IPosition model = Position.Clone();
        // Indices outside 0 to 5 fall back to OutRigger, matching the getter's default.
        switch (value)
        {
          case 0:
            model.ConstructiveSpec.ApplicationTyp = EApplicationTyp.OutRigger;
            break;
          case 1:
            model.ConstructiveSpec.ApplicationTyp = EApplicationTyp.TransitionPlate;
            break;
          case 2:
            model.ConstructiveSpec.ApplicationTyp = EApplicationTyp.HeavyLoadWallConsoleDirect;
            break;
          case 3:
            model.ConstructiveSpec.ApplicationTyp = EApplicationTyp.HangingOutRccol;
            break;
          case 4:
            model.ConstructiveSpec.ApplicationTyp = EApplicationTyp.FrameWithoutSoffit;
            break;
          case 5:
            model.ConstructiveSpec.ApplicationTyp = EApplicationTyp.SolidRccolHuc;
            break;
          default:
            model.ConstructiveSpec.ApplicationTyp = EApplicationTyp.OutRigger;
            break;
        }
        // For every type other than RCColumn, the two column-reinforcement counts reset to 2 when
        // the type changes.
        if (model.ConstructiveSpec.ApplicationTyp != EApplicationTyp.RCColumn)
        {
          model.ConstructiveSpec.ColReCount1 = 2;
          model.ConstructiveSpec.ColReCount2 = 2;
        }
        // Each branch writes fixed defaults for its type. Fields a branch does not set keep the
        // values carried over in the clone; for example, TransitionPlate sets Bc to 280 mm and Hc
        // to 350 mm but leaves Bcol as it was.
        if (model.ConstructiveSpec.ApplicationTyp == EApplicationTyp.TransitionPlate)
        {
          model.Geometry.Bc[Linear.mm] = 280.0;
          model.Geometry.Hc[Linear.mm] = 350.0;
          model.Geometry.B_L[Linear.mm] = 200.0;
          model.Geometry.A_L[Linear.mm] = 100.0;
          model.Geometry.A[Linear.mm] = 200.0;
          model.Geometry.A_L2[Linear.mm] = 25.0;
          model.ConstructiveSpec.UseElastomerlager = true;
          model.ConstructiveSpec.DAnker[Linear.mm] = 16.0;
          model.ConstructiveSpec.Head = "H";
          model.ConstructiveSpec.EVNODORLayer = 1;
          model.ConstructiveSpec.EVNODORProvNum = 3;
          model.ConstructiveSpec.Dsw[Linear.mm] = 12.0;
          model.DesignLoad.Ved[Pointload.kN] = 370.0;
          model.DesignLoad.Ned[Pointload.kN] = 0.0;
          model.DesignLoad.Pd[Lineload.kN_m] = 75.0;
        }
        else if (model.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HeavyLoadWallConsoleDirect)
        {
          model.Geometry.Bc[Linear.mm] = 1000.0;
          model.Geometry.Hc[Linear.mm] = 200.0;
          model.Geometry.Bcol[Linear.mm] = 1000.0;
          model.Geometry.B_L[Linear.mm] = 920.0;
          model.Geometry.A_L[Linear.mm] = 60.0;
          model.Geometry.A[Linear.mm] = 120.0;
          model.Geometry.A_L2[Linear.mm] = 10.0;
          model.ConstructiveSpec.UseElastomerlager = false;
          model.ConstructiveSpec.DAnker[Linear.mm] = 12.0;
          model.ConstructiveSpec.Head = "H";
          model.ConstructiveSpec.EVNODORProvNum = 5;
          model.ConstructiveSpec.Dsw[Linear.mm] = 8.0;
          model.DesignLoad.Ved[Pointload.kN] = 100.0;
          model.DesignLoad.Ned[Pointload.kN] = 0.0;
          model.DesignLoad.Pd[Lineload.kN_m] = 0.0;
        }
        else if (model.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HangingOutRccol ||
                 model.ConstructiveSpec.ApplicationTyp == EApplicationTyp.SolidRccolHuc)
        {
          model.Geometry.Bcol[Linear.mm] = 500.0;
          model.Geometry.Hcol[Linear.mm] = 500.0;
          model.Geometry.Bc[Linear.mm] = 300.0;
          model.Geometry.Hc[Linear.mm] = 250.0;
          model.Geometry.BP[Linear.mm] = 310.0;
          model.Geometry.HP[Linear.mm] = 260.0;
          model.HUC.Y0[Linear.mm] = 40.0;
          model.HUC.U0[Linear.mm] = 40.0;
          model.Geometry.TP[Linear.mm] = 3.0;
          model.Geometry.TC[Linear.mm] = 20.0;
          model.Geometry.DeltaT[Linear.mm] = 3.0;
          model.DesignLoad.Ved[Pointload.kN] = 35.0;
          model.DesignLoad.Ned[Pointload.kN] = 20.0;
          if (model.ConstructiveSpec.ApplicationTyp == EApplicationTyp.SolidRccolHuc)
          {
            // Hed is derived from Fed as it stands in the clone, because Fed is not set in this
            // setter. For example, Fed = 150 kN gives Hed = 0.2 × 150 = 30 kN.
            model.DesignLoad.Hed[Pointload.kN] = 0.2 * model.DesignLoad.Fed[Pointload.kN];
            model.HUC.CheckMaxHoleDist = false;
          }
          // Writing the class to both ConstructiveSpec and HUC keeps the two fields aligned. The
          // DSTVScrewClass setter does the same.
          model.ConstructiveSpec.ScrewClass = model.ConstructiveSpec.ApplicationTyp == EApplicationTyp.SolidRccolHuc ? "10.9" : "8.8";
          model.HUC.ScrewClass = model.ConstructiveSpec.ScrewClass;
          model.HUC.Material = "B500B";
          model.HUC.CPSleeve = "fv";
        }
        else if (model.ConstructiveSpec.ApplicationTyp == EApplicationTyp.FrameWithoutSoffit)
        {
          model.Geometry.Bcol[Linear.mm] = 500.0;
          model.Geometry.Hcol[Linear.mm] = 500.0;
          model.Geometry.DeltaT[Linear.mm] = 3.0;
          model.DesignLoad.Ved[Pointload.kN] = 35.0;
          model.DesignLoad.Ned[Pointload.kN] = 20.0;
          model.Geometry.Bc[Linear.mm] = 220.0;
          model.Geometry.Hc[Linear.mm] = 630.0;
          model.Geometry.BP[Linear.mm] = 230.0;
          model.Geometry.HP[Linear.mm] = 640.0;
          model.Geometry.TP[Linear.mm] = 3.0;
          model.Geometry.TC[Linear.mm] = 30.0;
          model.Geometry.Lc[Linear.mm] = 300.0;
          model.ConstructiveSpec.ScrewClass = "10.9";
          model.HUC.Material = "B500B";
          model.HUC.CPSleeve = "fv";
          model.HUC.Y0[Linear.mm] = 40.0;
          model.HUC.Y1[Linear.mm] = 135.0;
          model.HUC.U0[Linear.mm] = 105.0;
          model.HUC.DstvTyp = EDSTVTyp.IH3;
          model.HUC.ProfilReihe = "IPE";
          model.HUC.ProfilHeight = 500;
          model.HUC.ScrewRow = 3;
          model.HUC.ScrewCol = 2;
          model.HUC.ScrewM = 20;
          model.HUC.ScrewClass = "10.9";
          model.HUC.CheckMaxHoleDist = false;
          model.HUC.FrictionInclude = false;
        }
        else
        {
          model.Geometry.Bcol[Linear.mm] = 400.0;
          model.Geometry.Hcol[Linear.mm] = 400.0;
          model.Geometry.Bc[Linear.mm] = 400.0;
          model.Geometry.Hc[Linear.mm] = 400.0;
          model.Geometry.Lc[Linear.mm] = 400.0;
          model.Geometry.B_L[Linear.mm] = 320.0;
          model.Geometry.A_L[Linear.mm] = 200.0;
          model.ConstructiveSpec.DAnker[Linear.mm] = 20.0;
          model.ConstructiveSpec.Head = "V";
          model.ConstructiveSpec.Dsw[Linear.mm] = 10.0;
        }
        // Picks the anchor whose thread matches the anchor diameter within TOLERANCE. For example,
        // 16 mm selects the thread-16 anchor. EVNODORAnchor is null if none matches. The branches for
        // HangingOutRccol, SolidRccolHuc and FrameWithoutSoffit keep the carried-over DAnker.
        model.EVNODORAnchor = availableEVNODOR.FirstOrDefault(obj => Math.Abs(obj.Thread - model.ConstructiveSpec.DAnker[Linear.mm]) < this.TOLERANCE);
        // Results from the previous type no longer fit the new geometry, so all three result sets
        // are emptied before the model is swapped in.
        model.Results.Clear();
        model.ResultsHSCB.Clear();
        model.ResultsHSCC.Clear();
        // The clone becomes the live model only here, after every default and clear has been
        // applied.
        this.ViewController.Model = (IModel)model;
        // Property names are plain strings. A renamed or newly added bound property has to be
        // listed here, or its binding is not told about the type change.
        this.firePropertyChangedEvent("HucScrewClassList");
        this.firePropertyChangedEvent("Selected_ScrewClass");
        this.firePropertyChangedEvent("BP");
        this.firePropertyChangedEvent("HP");
        this.firePropertyChangedEvent("TP");
        this.firePropertyChangedEvent("E1");
        this.firePropertyChangedEvent("E2");
        this.firePropertyChangedEvent("TC");
        this.firePropertyChangedEvent("DeltaT");
        this.firePropertyChangedEvent("VED");
        this.firePropertyChangedEvent("NED");
        this.firePropertyChangedEvent("MED");
        this.firePropertyChangedEvent("BCol");
        this.firePropertyChangedEvent("HCol");
        this.firePropertyChangedEvent("BC");
        this.firePropertyChangedEvent("HC");
        this.firePropertyChangedEvent("B_L");
        this.firePropertyChangedEvent("A_L");
        this.firePropertyChangedEvent("A");
        this.firePropertyChangedEvent("A_L2");
        this.firePropertyChangedEvent("Exposureclass");
        this.firePropertyChangedEvent("UseElastomerlager");
        this.firePropertyChangedEvent("IsBstEnabled");
        this.firePropertyChangedEvent("Selected_Da");
        this.firePropertyChangedEvent("Selected_Dsw");
        this.firePropertyChangedEvent("EVNODORCount");
        this.firePropertyChangedEvent("IsVerticalHeader");
        this.firePropertyChangedEvent("PD");
        this.firePropertyChangedEvent("CPList");
        this.firePropertyChangedEvent("Selected_CPSleeve");
        this.firePropertyChangedEvent("FU");
        this.firePropertyChangedEvent("SelectedApplicationTyp");
        this.firePropertyChangedEvent("IsTabCorbelVisible");
        this.firePropertyChangedEvent("IsTabBeamVisible");
        this.firePropertyChangedEvent("IsTabColumnVisible");
        this.firePropertyChangedEvent("IsFrameCorner");
        this.firePropertyChangedEvent("IsBeamOrSlap");
        this.firePropertyChangedEvent("BeamSlabHeader");
        this.firePropertyChangedEvent("IsEVNODORConutVisible");
        this.firePropertyChangedEvent("IsEVNODORGroupVis");
        this.firePropertyChangedEvent("IsHSCBGroupVis");
        this.firePropertyChangedEvent("IsHSCCGroupVis");
        this.firePropertyChangedEvent("IsDSTVGroupVis");
        this.firePropertyChangedEvent("IsHSCCGroupVis");
        this.firePropertyChangedEvent("IsGrpFacePVisible");
        this.firePropertyChangedEvent("IsGrpPosPVisible");
        this.firePropertyChangedEvent("IsCorbelLoadVisible");
        this.firePropertyChangedEvent("IsL2ColEnabled");
        this.firePropertyChangedEvent("IsHUC");
        this.firePropertyChangedEvent("CheckMaxHoleDist");
        this.firePropertyChangedEvent("FrictionYesNoLabel");
        this.firePropertyChangedEvent("SelectedDSTVTyp");
        this.firePropertyChangedEvent("ProfilList");
        this.firePropertyChangedEvent("SelectedProfilReihe");
        this.firePropertyChangedEvent("ProfilHightList");
        this.firePropertyChangedEvent("SelectedProfilHeight");
        this.firePropertyChangedEvent("DSTVRow");
        this.firePropertyChangedEvent("DSTVCol");
        this.firePropertyChangedEvent("ScrewClassList");
        this.firePropertyChangedEvent("ScrewMList");
        this.firePropertyChangedEvent("DSTVScrewM");
        this.firePropertyChangedEvent("DSTVScrewClass");
        this.firePropertyChangedEvent("SelectedDstvConnect");
        // The && binds tighter than ||. The count limits are re-announced when the type is neither
        // OutRigger nor HangingOutRccol, or whenever IsVerifyOnly is set.
        if (this.Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.OutRigger &&
            this.Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.HangingOutRccol || this.IsVerifyOnly)
        {
          this.firePropertyChangedEvent("MaxEVNODORNum");
          this.firePropertyChangedEvent("MinEVNODORNum");
          this.firePropertyChangedEvent("EVNODORCount");
        }
      }
    }

    /// <summary>
    /// Maps the DSTV type to a selector index with gaps: 1–4, 6, 7, 9 and 11. An unknown type reads
    /// as 1, the same as IH1.
    /// </summary>
    public int SelectedDSTVTyp
    {
      get
      {
        switch (this.Position.HUC.DstvTyp)
        {
          case EDSTVTyp.IH1:
            return 1;
          case EDSTVTyp.IH2:
            return 2;
          case EDSTVTyp.IH3:
            return 3;
          case EDSTVTyp.IH4:
            return 4;
          case EDSTVTyp.IS1:
            return 6;
          case EDSTVTyp.IS2:
            return 7;
          case EDSTVTyp.IW:
            return 9;
          case EDSTVTyp.IG:
            return 11;
          default:
            return 1;
        }
      }
      set
      {
        // An index equal to the current one returns early, so the default bolt grid below is only
        // applied on a real change.
        if (this.SelectedDSTVTyp == value)
          return;

        // As in SelectedApplicationTyp, the edits go to a clone that is swapped in afterwards.
        IPosition model = Position.Clone();
        switch (value)
        {
          // Each case sets a default bolt grid whose product is the bolt count shown by DSTVAnz.
          // For example, IH2 gives 2 rows × 4 columns = 8 bolts, and IW gives 3 × 1 = 3.
          case 1:
            model.HUC.DstvTyp = EDSTVTyp.IH1;
            model.HUC.ScrewRow = 2;
            model.HUC.ScrewCol = 2;
            break;
          case 2:
            model.HUC.DstvTyp = EDSTVTyp.IH2;
            model.HUC.ScrewRow = 2;
            model.HUC.ScrewCol = 4;
            break;
          case 3:
            model.HUC.DstvTyp = EDSTVTyp.IH3;
            model.HUC.ScrewRow = 3;
            model.HUC.ScrewCol = 2;
            break;
          case 4:
            model.HUC.DstvTyp = EDSTVTyp.IH4;
            model.HUC.ScrewRow = 3;
            model.HUC.ScrewCol = 4;
            break;
          case 6:
          case 7:
            // Relies on the enum layout: value 6 maps to IS1 and 7 to
            // IS2, so the enum values must sit exactly two below their combo
            // indices. Reordering EDSTVTyp breaks this case.
            model.HUC.DstvTyp = (EDSTVTyp)(value - 2);
            model.HUC.ScrewRow = 3;
            model.HUC.ScrewCol = 2;
            break;
          case 9:
            model.HUC.DstvTyp = EDSTVTyp.IW;
            model.HUC.ScrewRow = 3;
            model.HUC.ScrewCol = 1;
            break;
          // IG keeps the current bolt rows and columns, unlike every other case. An
          // index not listed leaves the type unchanged but still runs the steps below.
          case 11:
            model.HUC.DstvTyp = EDSTVTyp.IG;
            break;
        }
        // This ordering comparison depends on IH1, IH2, IH3 and
        // IH4 being the lowest enum values. ProfilList and ProfilHightList rely
        // on the same split.
        if (model.HUC.DstvTyp <= EDSTVTyp.IH4)
        {
          // IH4 defaults to the HEA series and the other IH types to IPE, all at height 500. Both
          // series contain 500 in ProfilHightList, so the height is valid in either case.
          model.HUC.ProfilReihe = model.HUC.DstvTyp == EDSTVTyp.IH4 ? "HEA" : "IPE";
          model.HUC.ProfilHeight = 500;
          model.DesignLoad.Ned[Pointload.kN] = 0.0;
        }
        else if (model.HUC.DstvTyp == EDSTVTyp.IS1 || model.HUC.DstvTyp == EDSTVTyp.IS2)
        {
          model.DesignLoad.Med[PointMoment.kNm] = 0.0;
          model.DesignLoad.Ned[Pointload.kN] = 0.0;
        }
        else if (model.HUC.DstvTyp == EDSTVTyp.IW)
        {
          model.DesignLoad.Med[PointMoment.kNm] = 0.0;
          model.DesignLoad.Ned[Pointload.kN] = 0.0;
        }
        // Only the HSCB results are cleared here. Other result sets are kept across a DSTV type
        // change.
        model.ResultsHSCB.Clear();
        this.ViewController.Model = (IModel)model;
        // These limits act on Position after the swap and bypass the property setters. A hinged
        // joint is held to class 4.6 or 10.9, and diameter is capped at M20, which matches the
        // hinged entries in ScrewClassList and ScrewMList. Only HUC.ScrewClass changes here, not
        // ConstructiveSpec.ScrewClass.
        if (this.IsGelenkig && this.DSTVScrewClass != "4.6" && (this.DSTVScrewClass != "10.9"))
          Position.HUC.ScrewClass = "4.6";
        if (this.IsGelenkig && this.DSTVScrewM > 20)
          Position.HUC.ScrewM = 20;
        // A rigid joint is limited to 3 bolt rows. For example, 4 rows drop to 3, which lowers
        // DSTVAnz as well.
        if (this.IsBiegesteife && this.Position.HUC.ScrewRow > 3)
          this.Position.HUC.ScrewRow = 3;
        // Announces the grid, lists and flags that depend on the new type, including values the
        // limits above may have changed.
        this.firePropertyChangedEvent("DSTVRow");
        this.firePropertyChangedEvent("DSTVCol");
        this.firePropertyChangedEvent("ScrewClassList");
        this.firePropertyChangedEvent("ScrewMList");
        this.firePropertyChangedEvent("DSTVScrewM");
        this.firePropertyChangedEvent("ScrewWList");
        this.firePropertyChangedEvent("ScrewW");
        this.firePropertyChangedEvent("DSTVAnz");
        this.firePropertyChangedEvent("DSTVScrewClass");
        this.firePropertyChangedEvent("ProfilList");
        this.firePropertyChangedEvent("ProfilHightList");
        this.firePropertyChangedEvent("SelectedDstvConnect");
        this.firePropertyChangedEvent("IsBiegesteife");
        this.firePropertyChangedEvent("IsGelenkig");
        this.firePropertyChangedEvent("IWAnschluss");
        this.firePropertyChangedEvent("ISAnschluss");
        this.firePropertyChangedEvent("IsW3Reqired");
        this.firePropertyChangedEvent("DSTVEditImage");
        this.firePropertyChangedEvent("DSTVEditEnabled");
        this.firePropertyChangedEvent("SelectedProfilReihe");
        this.firePropertyChangedEvent("SelectedProfilHeight");
        this.firePropertyChangedEvent("SelectedDstvConnect");
      }
    }
		/// <summary>
		/// A fresh list is built on every call, so bound selectors always get a new instance after
		/// a change notification. The IS, IW and unknown types drop IPEa and HEAA.
		/// </summary>
		public List<string> ProfilList                    
		{
			get
			{
				// A new list is built on each read, keyed only on the DSTV type. The IH types get
				// the eight-series list.
				switch (Position.HUC.DstvTyp)
				{
					case EDSTVTyp.IH1:
					case EDSTVTyp.IH2:
					case EDSTVTyp.IH3:
					case EDSTVTyp.IH4:
						return new List<string>() { "IPE", "IPEa", "IPEo", "IPEv", "HEA", "HEB", "HEM", "HEAA" };
					default:
						return new List<string>() { "IPE", "IPEo", "IPEv", "HEA", "HEB", "HEM"};
				}
			}
		}
		public string SelectedProfilReihe         
		{
			get          
			{
				return Position.HUC.ProfilReihe;
			}
			set 
			{
				// The series is written straight to Position without cloning. It must be stored
				// before ProfilHightList is read, because that list is computed from it.
				if (SelectedProfilReihe != value)
				{
					Position.HUC.ProfilReihe = value;
					firePropertyChangedEvent("SelectedProfilReihe");
					firePropertyChangedEvent("ProfilHightList");
					firePropertyChangedEvent("SelectedDstvConnect");
					// When the current height is not offered for the new series, the first allowed
					// height is chosen through the SelectedProfilHeight setter, which raises its
					// own notifications. For example, IPE 120 switched to IPEv becomes 400.
					if (!ProfilHightList.Contains(Position.HUC.ProfilHeight))
					{
						SelectedProfilHeight = ProfilHightList[0];
					}
				}
			}
		}
		public List<int> ProfilHightList                  
		{
			get 
			{
				// The list depends on both the series string and the DSTV type. A series string
				// not listed falls to the default list, which matches the IH variant of the IPE
				// list.
				switch (Position.HUC.ProfilReihe)
				{
					case "IPE":
						// The IS and IW types, which come after IH4,
						// also allow IPE 100. HEM works the other way: the bolted types start at
						// 160.
						return Position.HUC.DstvTyp > EDSTVTyp.IH4 ? 
							new List<int> { 100, 120, 140, 160, 180, 200, 220, 240, 270, 300, 330, 360, 400, 450, 500, 550, 600 } :
							new List<int> { 120, 140, 160, 180, 200, 220, 240, 270, 300, 330, 360, 400, 450, 500, 550, 600 };
					case "IPEa":
						return new List<int> { 140, 160, 180, 200, 220, 240, 270, 300, 330, 360, 400, 450, 500, 550, 600 };
					case "IPEo":
						return new List<int> { 180, 200, 220, 240, 270, 300, 330, 360, 400, 450, 500, 550, 600 };
					case "IPEv":
						return new List<int> { 400, 450, 500, 550, 600 };
					case "HEA":
					case "HEB":
					case "HEAA":
						// HEA, HEB and HEAA share one height list, from 120 to 1000.
						return new List<int> { 120, 140, 160, 180, 200, 220, 240, 280, 300, 320, 340, 360, 400, 450, 500, 550, 600, 650, 700, 800, 900, 1000 };
					case "HEM":
						return Position.HUC.DstvTyp > EDSTVTyp.IH4 ?
							new List<int> { 120, 140, 160, 180, 200, 220, 240, 280, 300, 320, 340, 360, 400, 450, 500, 550, 600, 650, 700, 800, 900, 1000 } :
							new List<int> { 160, 180, 200, 220, 240, 280, 300, 320, 340, 360, 400, 450, 500, 550, 600, 650, 700, 800, 900, 1000 };
					default:
						return new List<int> { 120, 140, 160, 180, 200, 220, 240, 270, 300, 330, 360, 400, 450, 500, 550, 600 };
				}
			}
		}
		public int SelectedProfilHeight           
		{
			get  { return Position.HUC.ProfilHeight; }
			// Writes straight into Position.HUC. The new height is not checked against
			// ProfilHightList here.
			set { if (SelectedProfilHeight != value) 
				{
					Position.HUC.ProfilHeight = value; 
					firePropertyChangedEvent("SelectedProfilHeight");
					firePropertyChangedEvent("SelectedDstvConnect");
				} 
			}
		}
		public int DSTVRow                        
		{
			get { return Position.HUC.ScrewRow; }
			// Changes to the rows alter DSTVAnz, but only DSTVRow and SelectedDstvConnect are
			// announced.
			set { if (DSTVRow != value) { Position.HUC.ScrewRow = value; firePropertyChangedEvent("DSTVRow"); firePropertyChangedEvent("SelectedDstvConnect"); } }
		}
		public int DSTVCol                        
		{
			get { return Position.HUC.ScrewCol; }
			// Changes to the columns alter DSTVAnz, but only DSTVCol and SelectedDstvConnect are
			// announced.
			set { if (DSTVCol != value) { Position.HUC.ScrewCol = value; firePropertyChangedEvent("DSTVCol"); firePropertyChangedEvent("SelectedDstvConnect"); } }
		}
		public int DSTVAnz                        
		{
			// Total bolt count as columns × rows. For example, 3 rows × 2 columns = 6.
			get { return Position.HUC.ScrewCol * Position.HUC.ScrewRow; }
			set 
			{
				if (DSTVAnz != value)
				{
          // Setting a count forces two columns and derives rows by integer division. A value of 6
          // gives 3 rows, 5 gives 2 rows so the count reads back as 4, and 1 gives 0 rows.
          Position.HUC.ScrewCol = 2;
					Position.HUC.ScrewRow = value / 2;
					firePropertyChangedEvent("DSTVCol"); 
          firePropertyChangedEvent("ScrewWList");
					firePropertyChangedEvent("SelectedDstvConnect");
				}
			}
		}
    public List<int> ScrewMList
    {
      get
      {
        // Rigid joints also offer M27, on top of M16 and M20.
        return !IsBiegesteife ? new List<int> { 16, 20 } : new List<int> { 16, 20, 27 };
      }
    }
    public List<string> ScrewClassList
    {
      get
      {
        // A "gv" sleeve allows a single class: 4.6 for hinged joints or 8.8 for rigid ones. Any
        // other sleeve adds 10.9.
        return Position.HUC.CPSleeve == "gv" ? 
          (!IsBiegesteife ? new List<string> { "4.6" } : new List<string> { "8.8" }) :
          (!IsBiegesteife ? new List<string> { "4.6", "10.9" } : new List<string> { "8.8", "10.9" });
      }
    }
    public int DSTVScrewM
		{
			get { return Position.HUC.ScrewM; }
			// Writes straight into Position.HUC. ScrewWList is re-announced because the spacing
			// options are keyed on the diameter.
			set { if (DSTVScrewM != value) 
				{ 
					Position.HUC.ScrewM = value; 
          firePropertyChangedEvent("DSTVScrewM"); 
          firePropertyChangedEvent("ScrewWList");
					firePropertyChangedEvent("SelectedDstvConnect");
				} 
			}
		}
    public List<int> ScrewWList
    {
      get
      {
        // Spacing options depend on the diameter and the bolt count. For example, M20 with 2 bolts
        // offers {80, 100}, and with 6 bolts offers {80, 100, 120, 150}. Any diameter other than
        // 16, 20 or 24 yields an empty list.
        switch (this.DSTVScrewM)
        {
          case 16:
            return this.DSTVAnz <= 2 ? new List<int> { 60, 80, 100 } : new List<int> { 60, 80, 100, 120 };
          case 20:
            return this.DSTVAnz <= 2 ? new List<int> { 80, 100 } : new List<int> { 80, 100, 120, 150 };
          case 24:
            // M24 has three tiers: up to 2 bolts offers only 100, 3–4 bolts adds 120 and 150, and
            // more than 4 adds 200.
            if (this.DSTVAnz <= 4)
              return this.DSTVAnz <= 2 ? new List<int> { 100 } : new List<int> { 100, 120, 150 };
            else
              return new List<int> { 100, 120, 150, 200 };
          default:
            return new List<int>();
        }
      }
    }

    public int ScrewW
    {
      get { return Position.HUC.ScrewW; }
      set 
			{
				// The spacing is stored as given. It is not checked against ScrewWList.
				if (ScrewW != value)
				{
					Position.HUC.ScrewW = value; 
          firePropertyChangedEvent("ScrewW"); 
					firePropertyChangedEvent("SelectedDstvConnect");
				}
			}
		}
    public string DSTVScrewClass
    {
      get { return Position.HUC.ScrewClass; }
      set
      {
        if (this.DSTVScrewClass != value)
        {
          // Both the HUC class and the constructive-spec class are updated, so the two stay
          // aligned.
          Position.HUC.ScrewClass = value;
          Position.ConstructiveSpec.ScrewClass = value;
          firePropertyChangedEvent("DSTVScrewClass");
          firePropertyChangedEvent("SelectedDstvConnect");
        }
      }
    }

    /// <summary>
    /// Labels come from the localized resources. The bolt-diameter label appends " M" to the
    /// resource text.
    /// </summary>
    public string DSTVConnectLabel { get { return GeneralResource.RSDSTVBez; } }
    public string ScrewMLabel { get { return GeneralResource.RSBolts + " M"; } }
    public string ProfilReiheLabel { get { return GeneralResource.RSProfilReihe; } }
    public string ProfilHeightLabel { get { return GeneralResource.RSProfilHeight; } }
  }
}
