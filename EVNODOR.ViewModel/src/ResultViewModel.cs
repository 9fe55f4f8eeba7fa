/*
 * Builds the result view for the anchor-design screen. It keeps the list of suitable solutions and
 * the one the user has picked, and renders a rich-text report (the Text property) from Position.
 * The report has input checks, a proof summary, the anchor table and the stirrup tables.
 * OnCalculated fills the solution list after each calculation and restores the earlier user choice
 * through ShowMoreSolutions, which in turn drives SelectedResultItem and writes back to Position.
 * ModelPropertyChanged clears the list whenever inputs change, so a stale solution is never shown
 * against new geometry. getText must run InputValidationText first, because it resets the message
 * list that the later sections and the flag buttons read.
 */
using HDFrame.Common;
using HDFrame.Globalization;
using HDFrame.Measurement;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;
using EVNODOR.Windows.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace EVNODOR.ViewModel
{
	/// <summary>
	///    View Model class for view ResultViewModel
	/// </summary>
	public class ResultViewModel : ResultViewModelBase, IView, ICalculationCalculatedListener, IDataErrorInfo
	{
		#region Variables

		//fields
		const double TOLERANCE = 0.001;
		/// <summary>
		/// ResultsListe 
		/// -beinhaltet alle brqbaren LÃ¶sungen (die auf die Eingabe passen)
		/// </summary>
		List<IResults> resultsliste;

		/// <summary>
		/// SelectedResultItem
		/// -beinhaltet eine der BrqbarenLÃ¶sungen- die ausgewÃ¤hlt ist
		/// </summary>
		IResults results = null;
		/// <summary>
		/// Holds the result that Position had when OnCalculated last ran. Turning ShowMoreSolutions
		/// off puts this back as the selection, which undoes any pick made from the combo box.
		/// </summary>
		IResults originalRes = null;

		/// <summary>
		/// ShowMoreSolutions
		/// -true: Combobox mit allen BrqbarenLÃ¶sungen wird angezeigt
		/// -false: Flieï¿½text wird angezeigt
		/// </summary>
		bool bShowMoreSolutions = false;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates ViewModel object of type 'ResultViewModel'
		/// </summary>
		public ResultViewModel()
		{
			// Both services are optional here. When either is null, this view gets no controller
			// or calculation callbacks until OnLoaded attaches the controller.
			if (ViewController != null)
				ViewController.Attach(this);

			// Registering as listener is what makes the calculation service call OnCalculated
			// after each run. Dispose removes this registration again.
			if (CalculationService != null)
				CalculationService.attach(this);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Get : HeaderText
		/// </summary>
		public override string HeaderText
		{
			get { return GeneralResource.ResultsHeader; }
		}

		/// <summary>
		/// Get : SolutionLabel
		/// </summary>
		public string SolutionLabel
		{
			get { return GeneralResource.AnchorselectHeader; }
		}


		/// <summary>
		/// Get: IsBoundaryConditionOK
		/// -prüft, ob die Randbedingungen für die Verankerung erfüllt sind (prüft auf erlaubte Kombinationen
		/// der gewählten Geometrie bzw. der gewählten Bewehrung für die Verankerung)
		/// </summary>
		public bool IsBoundaryConditionOK
		{
			// Each early return gives false, and the final condition gives true only when every
			// listed limit holds. BG_Result and ResumeOfProofText rely on this to show the failure
			// color and the "not all proofs" line.
			get
			{
				string strConcrete = Position.ConstructiveSpec.Concrete;
				double minDsLcol = Position.EVNODORAnchor.DsLcol;
				double minDswcol = Position.EVNODORAnchor.Dswcol;
				double minDswv = Position.EVNODORAnchor.Dswv;
				double minBcDict = Position.EVNODORAnchor.MinBcDict[strConcrete];
				double minLcDict = Position.EVNODORAnchor.MinLcDict[strConcrete];
				double minBcolDict = Position.EVNODORAnchor.MinBcolDict[strConcrete];
				double minHcolDict = Position.EVNODORAnchor.MinHcolDict[strConcrete];
				double minCVBst = Position.ConstructiveSpec.MinCvBst;

				double bcMM = Position.Geometry.Bc[Linear.mm];
				double lcMM = Position.Geometry.Lc[Linear.mm];
				double hcMM = Position.Geometry.Hc[Linear.mm];
				double aLMM = Position.Geometry.A_L[Linear.mm];
				double bLMM = Position.Geometry.B_L[Linear.mm];
				double acmm = Position.Geometry.Ac[Linear.mm];

				// Distances in mm from the plate edge to the corbel edges. Example: Ac 150, A_L
				// 100, Lc 400, Bc 300, B_L 200 gives la = 100, lb = 400 − 150 − 50 = 200, and lcc
				// = ld = 50. lcc and ld use the same formula, so a check on either of them acts as
				// one check.
				double la = acmm - aLMM / 2;
				double lb = lcMM - acmm - aLMM / 2;
				double lcc = (bcMM - bLMM) / 2;
				double ld = (bcMM - bLMM) / 2;
				// Ue is tested against UeMin in the final condition, so a plate with too little
				// overlap fails the boundary check in any application type.
				double tue_min = Position.UeMin;
				double tue = Position.Ue;

				// && binds tighter than ||. So with USE_HSCBG, a Bcol below the minimum fails on
				// its own, while a Hcol below the minimum fails only for anchor types other than
				// EVNODOR-H-G and HBS-05-SG.
				if (Position.USE_HSCBG && (Position.Geometry.Bcol[Linear.mm] < minBcolDict
					|| Position.Geometry.Hcol[Linear.mm] < minHcolDict && Position.Results != null && Position.Results.VHSCCS.EVNODORType != null
					&& Position.Results.VHSCCS.EVNODORType != "EVNODOR-H-G" && Position.Results.VHSCCS.EVNODORType != "HBS-05-SG"))
				{
					// USE_HSCBG branch: the column is too small for the chosen anchor type.
					return false;
				}
				else if (!Position.USE_HSCBG && (Position.Geometry.Hcol[Linear.mm] < minHcolDict || Position.Geometry.Bcol[Linear.mm] < minBcolDict)
					&& (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint))
				{
					// Without USE_HSCBG, column size counts only for Console and BeamBeamJoint.
					// Wall corbels skip it and go on to the general checks.
					return false;
				}
				else if (!(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint && hcMM / Position.Geometry.Hcol[Linear.mm] > 2.0)
					&& !(Position.ConstructiveSpec.ColReDs[Linear.mm] < minDsLcol)
					&& !((Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint)
					&& Position.ConstructiveSpec.Dsw[Linear.mm] < minDswcol)
					&& !((Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel_DPRS) 
					&& Position.ConstructiveSpec.Dsw[Linear.mm] < minDswv)
					&& !(Position.ConstructiveSpec.Cnom[Linear.mm] < minCVBst)
					&& !(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console
						&& (lcc < 40.0 || ld < 40.0 || lb < 40.0))
					&& !(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console && la < 60.0)
					&& !(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console && lcMM > 2.2 * acmm)
					&& !((Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel_DPRS)
						&& Position.ConstructiveSpec.UseElastomerlager && (lcc < 40.0 || ld < 40.0))
					&& !(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console && acmm > hcMM)
					&& !(tue < tue_min))
				{
					// Every remaining limit is written as a negated failure condition, so one true
					// failure makes the whole chain false. Example for a Console: la 55 is below
					// 60, so the result is false whatever the other values are.
					return true;
				}
				// Reached when a column-size branch did not match and at least one general limit
				// failed.
				return false;
			}
		}

		/// <summary>
		/// Get : BG_Result
		/// </summary>
		public string BG_Result
		{
			// Returns a color string for the result background. "White" means neutral. The other
			// two strings stand for failed and passed, and the failed string is checked before the
			// passed one.
			get
			{
				// Lazily takes the selection from Position when nothing has been picked yet. This
				// getter can therefore set the selection field as a side effect.
				if (results == null)
					results = Position.Results;

				//nur für Konsole wurden keine BG-Prüfungen berechnet
				if (results == null || (results.SolutionName == "" && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console))
				{
					// A Console with an empty SolutionName has no background checks, so it stays
					// neutral.
					return "White";
				}
				//Trägerstoß ohne Geometrie
				else if (Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Console && Position.Results.VCALPAR.CvBst == 0.0)
				{
					// A CvBst of zero is used as the sign that a non-console calculation has no
					// geometry yet.
					return "White";
				}
				//rote BG = Stahlspannung nicht erfüllt
				else if (results.IsFailed || !IsBoundaryConditionOK)
				{
					// Failure color when the calculation failed or IsBoundaryConditionOK rejects
					// the inputs.
					return "#76E8BCB9";
				}
				//rote BG= nicht innerhalb der Grenzwerte für a_cz0
				else if ((Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console && Position.Results.VHSCCS.Ac_z0 < 0.4) || (Position.Results.VHSCCS.Ac_z0 > 2.0))
				{
					// The lower ratio limit of 0.4 applies only to Console, while the upper limit
					// of 2.0 applies to all types. Example: a wall corbel with Ac_z0 0.3 is not
					// flagged here, but 2.5 is.
					return "#76E8BCB9";
				}
				//rote BG= bL, prov. ist kleiner LE min!
				else if (Position.Geometry.B_L[Linear.mm] < Position.Results.VHSCCS.BL_min)
				{
					// B_L is the provided plate width. It must reach the BL_min computed by the
					// solver, otherwise the failure color is used.
					return "#76E8BCB9";
				}
				else
				{
					//keine roten BG MÃ¶glich => und somit OK
					return "#9D89C4E8";
				}
			}
		}

		/// <summary>
		/// Get: IsPlusVersionEnabled
		/// </summary>
		public bool IsPlusVersionEnabled
		{
			get
			{
				// Without a registered plus service, all plus-only report parts (crack width,
				// Lsc/Evnodor hint) stay hidden.
				IPlusService service = getService<IPlusService>();
				if (service != null)
					return service.Enabled;
				return false;
			}
		}

		/// <summary>
		/// Get : Text
		/// </summary>
		public string Text
		{
			// No caching: every read rebuilds the whole document and refills the message list, so
			// each "Text" change event costs one full report build.
			get { return getText(); }
		}

		/// <summary>
		/// Get / Set : SelectedResultItem
		/// </summary>
		public IResults SelectedResultItem
		{
			get { return results; }
			// Setting null only clears the field and raises the change events. Position is left as
			// it was.
			set
			{
				results = value;

				if (results != null)
				{
					// The selection is written into the model at once, so the other views and
					// later calculations see the solution picked in the combo box.
					Position.Results = results;

					//UserSelection ... Name ... Ausgewählter Anker z. Bsp.: EVNODOR-I-8.0
					if (results.VHSCCS != null && Math.Abs(results.VHSCCS.DA) > TOLERANCE)
					{
						// UserSelection and the anchor are updated only when the solution has a
						// real anchor diameter. A zero DA, within TOLERANCE, leaves the earlier
						// choice in place.
						Position.UserSelection = results.SolutionName;
						// Picks from the calculation core's catalogue the anchor whose thread
						// matches DA within 0.001. If none matches, FirstOrDefault puts null into
						// EVNODORAnchor, and getText then stops after the empty document.
						if (Math.Abs(results.VHSCCS.DA - Position.EVNODORAnchor.Thread) > TOLERANCE)
							Position.EVNODORAnchor =
								((ICalculationDIBt)CalculationService.SelectedCalculationCore).AvailableEVNODORAnchor.FirstOrDefault(obj => Math.Abs(obj.Thread - results.VHSCCS.DA) < TOLERANCE);
					}

					// Tells the controller in upper-case key form, separate from the WPF bindings
					// notified below.
					ViewController.ModelPropertyChanged(this, new PropertyChangedEventArgs("SELECTEDRESULTITEM"));
				}

				// These three events fire even for null, so bindings to the selection, its name
				// and the report refresh in every case.
				firePropertyChangedEvent("SelectedResultItem");
				firePropertyChangedEvent("SelectedSolutionName");
				firePropertyChangedEvent("Text");
			}
		}

		/// <summary>
		/// Get / Set : ResultsListe
		/// -Solution-List
		/// </summary>
		public List<IResults> ResultsListe
		{
			// The list is the core's SuitableResults copied in OnCalculated. ModelPropertyChanged
			// clears it in place when inputs change.
			get { return resultsliste; }
			set
			{
				resultsliste = value;
				// Only ResultsListe is notified. The visibility and enabled properties that depend
				// on it are raised by the callers.
				firePropertyChangedEvent("ResultsListe");
			}
		}

		/// <summary>
		/// Get : SelectBoaderVis
		/// </summary>
		public System.Windows.Visibility SelectBoaderVis
		{
			get
			{
				// The selection frame appears only for Console and only with at least two
				// solutions, because one solution leaves nothing to choose.
				if (resultsliste != null &&
					Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console)
				{
					return (ResultsListe.Count > 1) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
				}
				else
					return System.Windows.Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Get : SelectComBoVis
		/// </summary>
		public System.Windows.Visibility SelectComBoVis
		{
			// SelectComBoVis and SelectNameVis are exact opposites, so the combo box and the
			// plain-text name never show together.
			get { return (ShowMoreSolutions) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
		}

		/// <summary>
		/// Get : SelectNameVis
		/// </summary>
		public System.Windows.Visibility SelectNameVis
		{
			get { return (ShowMoreSolutions) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible; }
		}

		/// <summary>
		/// Get : SelectedSolutionName
		/// </summary>
		public string SelectedSolutionName
		{
			get
			{
				// An empty string rather than null, so the bound label shows nothing when there is
				// no selection.
				if (results != null)
					return results.SolutionName;
				return "";
			}
		}

		/// <summary>
		/// Get : ShowMoreSolutionsLabel
		/// </summary>
		public string ShowMoreSolutionsLabel
		{
			get { return GeneralResource.ShowAlternativSolutions; }
		}

		/// <summary>
		/// Get : IsMoreSolutionEnabled
		/// </summary>
		public bool IsMoreSolutionEnabled
		{
			get
			{
				// Enabled as soon as one solution exists, while the Console frame needs two. A
				// single solution can still be toggled.
				if (resultsliste != null)
				{
					return (ResultsListe.Count > 0) ? true : false;
				}
				return false;
			}
		}

		/// <summary>
		/// Get / Set : ShowMoreSolutions
		/// </summary>
		public bool ShowMoreSolutions
		{
			get { return bShowMoreSolutions; }
			set
			{
				// The events fire before the selection changes, so the toggle label and the
				// visibilities switch even when no matching solution is found.
				bShowMoreSolutions = value;

				firePropertyChangedEvent("ShowMoreSolutions");
				firePropertyChangedEvent("YesNoLabel");
				firePropertyChangedEvent("SelectComBoVis");
				firePropertyChangedEvent("SelectNameVis");

				if (bShowMoreSolutions && ResultsListe != null)
				{
					//versuche zuerst Ã¼ber den Ankertyp und EVNODORLayer den entsprechende Lï¿½sung zu finden
					IResults res = ResultsListe.FirstOrDefault(obj => obj.SolutionName == Position.UserSelection);

					// Second attempt: match diameter, layer count and head type from the
					// constructive spec. It runs only when the saved UserSelection name is no
					// longer in the list.
					if (res == null)
						res = ResultsListe.FirstOrDefault(obj => obj.VHSCCS.DA == Position.ConstructiveSpec.DAnker[Linear.mm]
							&& obj.VHSCCS.nLayer == Position.ConstructiveSpec.EVNODORLayer
							&& obj.VHSCCS.EVNODORHead == Position.ConstructiveSpec.Head);

					//falls nicht gefunden wurde ... dann wird über den Ankertyp gesucht
					if (res == null)
						res = ResultsListe.FirstOrDefault(obj => obj.VHSCCS.DA == Position.ConstructiveSpec.DAnker[Linear.mm]);

					//falls nicht gefunden wurde...dann immer die erste LÃ¶sung z. Bsp.: HSCI-4 , falls es diese gibt
					if (res == null && ResultsListe.Count > 0)
						res = ResultsListe[0];

					// If the list is empty, res stays null and the current selection is kept.
					if (res != null)
					{
						// The interim null raises the change events with no selection before the
						// real one is set. With null the setter does not touch Position.Results.
						SelectedResultItem = null;
						SelectedResultItem = res;
					}
				}
				else
				{
					// Turning the option off restores the result stored by the last OnCalculated.
					// A null originalRes only clears the selection.
					SelectedResultItem = originalRes;
				}
			}
		}

		/// <summary>
		/// Get : YesNoLabel
		/// </summary>
		public string YesNoLabel
		{
			// Label text follows the flag, which is why the setter raises YesNoLabel.
			get { return (ShowMoreSolutions) ? GeneralResource.Yes : GeneralResource.No; }
		}

		/// <summary>
		/// Get : Error
		/// </summary>
		public string Error
		{
			// IDataErrorInfo is implemented with no errors, so bound fields never show a
			// validation error from this class.
			get { return null; }
		}

		/// <summary>
		/// Get : Validierung einer Eigenschaft
		/// </summary>
		public string this[string columnName]
		{
			// Returns null for every column name, meaning no property is ever reported invalid.
			get { return null; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Prüfung ob die Eingaben korrekt sind
		/// </summary>
		private void InputValidationText()
		{
			// Runs the input checks for the current Position. Each failed check both adds a
			// message to Position.Results and stores a hint text for the table written at the end.
			// It must run before the other report sections, because it rebuilds the message list.
			string strConcrete = Position.ConstructiveSpec.Concrete;
			double minDsLcol = Position.EVNODORAnchor.DsLcol;
			double minDswcol = Position.EVNODORAnchor.Dswcol;
			double minBcDict = Position.EVNODORAnchor.MinBcDict[strConcrete];
			double minLcDict = Position.EVNODORAnchor.MinLcDict[strConcrete];
			double minBcolDict = Position.EVNODORAnchor.MinBcolDict[strConcrete];
			double minHcolDict = Position.EVNODORAnchor.MinHcolDict[strConcrete];
			double minBcbeamDict = Position.EVNODORAnchor.MinBcbeamDict[strConcrete];
			double minHcbeamDict = Position.EVNODORAnchor.MinHcbeamDict[strConcrete];

			double bcMM = Position.Geometry.Bc[Linear.mm];
			double lcMM = Position.Geometry.Lc[Linear.mm];
			double hcMM = Position.Geometry.Hc[Linear.mm];
			double aLMM = Position.Geometry.A_L[Linear.mm];
			double bLMM = Position.Geometry.B_L[Linear.mm];
			double acmm = Position.Geometry.Ac[Linear.mm];

			double la = acmm - aLMM / 2;
			double lb = lcMM - acmm - aLMM / 2;
			double lcc = (bcMM - bLMM) / 2;
			double ld = (bcMM - bLMM) / 2;
			double minCnom = Position.ConstructiveSpec.MinCvBst;
			// The threshold is 10 whenever Cnom differs from MinCvBst. Example: MinCvBst 20 and
			// Cnom 15 gives a threshold of 10, so no hint appears. When Cnom equals MinCvBst, Cnom
			// < minCnom is false. The Cnom hint below therefore appears only for Cnom under 10.
			if (Position.ConstructiveSpec.Cnom[Linear.mm] != minCnom)
				minCnom = 10.0;

			double tue_min = Position.UeMin;
			double tue = Position.Ue;

			//text for validation messages
			string txtMinColSizeHint = "OK";
			string txtMinLColReDHint = "OK";
			string txtMinDSwHint = "OK";
			string txtMinBearingHeightHint = "OK";
			string txtMinPlateWidthHint = "OK";
			string txtMinPLateC1Hint = "OK";
			string txtMinPlateC2Hint = "OK";
			string txtMinPlateACHint = "OK";
			string txtMinCnomHint = "OK";
			string txtMinPlateHCDetailHint = "OK";
			string txtMinBeamDSwHint = "OK";
			string txtJointRjWarning = "OK";
			string txtJointTjWarning = "OK";
			string txtJointUjWarning = "OK";
			string txtCorbelLscEvnodorHint = "OK";

			// The message list is emptied and replaced, so messages from earlier report builds do
			// not pile up. Every later AddMsg in this method, and in OnCalculated, writes to the
			// fresh list.
			Position.Results.MessageList.Clear();
			Position.Results.MessageList = new List<IValidationMessage>();

			// The "no result" hint is added only when the calculation failed and a solution list
			// exists but is empty. A null list adds nothing.
			if (Position.Results.IsFailed && ResultsListe != null && ResultsListe.Count < 1)
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.NoButterfly, GeneralResource.RSNoResult);

			// With USE_HSCBG, a non-empty type other than the two permitted ones is an error. This
			// error is also added in OnCalculated, because that run comes before this method
			// clears the list.
			if (Position.USE_HSCBG)
			{
				if (Position.Results.VHSCCS.EVNODORType != null && results.VHSCCS.EVNODORType != "" && results.VHSCCS.EVNODORType != "EVNODOR-H-G" && results.VHSCCS.EVNODORType != "HBS-05-SG")
				{
					Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.invalid_col_size_HSCBG, GeneralResource.RSInvalidL1ColHcol);
					// Second error: YHSCBG plus the top cover exceeds the corbel height plus the
					// L2 column extension. It is checked only when L2col is positive.
					if ((Position.Results.VHSCCS.YHSCBG + Position.Results.VCALPAR.CvEVNODOR_o > hcMM + Position.Geometry.L2col[Linear.mm])
						&& Position.Geometry.L2col[Linear.mm] > 0)
					{
						Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.invalid_col_size_HSCBGT, GeneralResource.RSInvalidL2Col);
					}
				}

			}



			// The condition uses the same && / || grouping as IsBoundaryConditionOK, except that
			// it also lets an empty EVNODORType pass.
			if (Position.USE_HSCBG && (Position.Geometry.Bcol[Linear.mm] < minBcolDict
					|| Position.Geometry.Hcol[Linear.mm] < minHcolDict && Position.Results != null && Position.Results.VHSCCS.EVNODORType != null
					&& Position.Results.VHSCCS.EVNODORType != "" && Position.Results.VHSCCS.EVNODORType != "EVNODOR-H-G" && Position.Results.VHSCCS.EVNODORType != "HBS-05-SG"))
			{
				// The table version carries the subscript markup. The flag-button message below
				// gets the plain "col" text.
				txtMinColSizeHint = string.Format(GeneralResource.HintColMinSize, Subscript("col"), minBcolDict, minHcolDict);
				//nur für die Fähnchen bei der Prüfungsliste => Validation Messages soll Subscript("col") nicht enthalten
				string minTxtMinColSizeHint = string.Format(GeneralResource.HintColMinSize, "col", minBcolDict, minHcolDict);

				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintColMinSize, minTxtMinColSizeHint);
			}
			else if (!Position.USE_HSCBG && (Position.Geometry.Hcol[Linear.mm] < minHcolDict || Position.Geometry.Bcol[Linear.mm] < minBcolDict)
				&& (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint))
			{
				txtMinColSizeHint = string.Format(GeneralResource.HintColMinSize, Subscript("col"), minBcolDict, minHcolDict);
				//nur für die Fähnchen bei der Prüfungsliste => Validation Messages soll Subscript("col") nicht enthalten
				string minTxtMinColSizeHint = string.Format(GeneralResource.HintColMinSize, "col", minBcolDict, minHcolDict);
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintColMinSize, minTxtMinColSizeHint);
			}

			// A corbel wider than the column appends a second hint to any size hint already
			// present, so both show in the same column-dimension row.
			if (bcMM > Position.Geometry.Bcol[Linear.mm]
				&& (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint))
			{
				if(txtMinColSizeHint == "OK")
					txtMinColSizeHint = GeneralResource.HintColSize;
				else
					txtMinColSizeHint += " " + GeneralResource.HintColSize;
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintColSize, GeneralResource.HintColSize);
			}

			// For a beam joint, a beam more than twice the column height is flagged. Example: Hc
			// 900 and Hcol 400 gives 2.25. The corbel-size check in the else branch applies only
			// to Console, so the two never both set this text.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint
				&& hcMM / Position.Geometry.Hcol[Linear.mm] > 2.0)
			{
				txtMinBearingHeightHint = GeneralResource.HintBeamHeight;
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintBeamHeight, txtMinBearingHeightHint);
			}
			else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console &&
				(bcMM < minBcDict
				|| lcMM < minLcDict))
			{
				// Corbel too small in width or length. This message is a Warning, while most other
				// input messages are Hints.
				txtMinBearingHeightHint = string.Format(GeneralResource.HintCorbelMinSize, Subscript("c,min"), minBcDict, minLcDict);
				//nur für die Fähnchen bei der Prüfungsliste => Validation Messages soll Subscript("c") nicht enthalten
				string minTxtMinBearingHeightHint = string.Format(GeneralResource.HintCorbelMinSize, "c,min", minBcDict, minLcDict);
				Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.NoComponent, minTxtMinBearingHeightHint);
			}


			// Joint limits in mm for corbel type "T": Rj at most 15, Tj 25 to 50, Uj 20 to 30.
			// Example: Tj 60 sets the Tj warning, and Uj 25 leaves its text "OK".
			if (Position.ConstructiveSpec.CorbelType == "T")
			{
				double maxRj = 15;
				double minTj = 25;
				double maxTj = 50;
				double minUj = 20;
				double maxUj = 30;

				if (Position.Geometry.Rj[Linear.mm] > maxRj)
					txtJointRjWarning = string.Format(GeneralResource.HintJointRjSize, maxRj);

				if (Position.Geometry.Tj[Linear.mm] < minTj || Position.Geometry.Tj[Linear.mm] > maxTj)
					txtJointTjWarning = string.Format(GeneralResource.HintJointTjSize, minTj, maxTj);

				if (Position.Geometry.Uj[Linear.mm] < minUj || Position.Geometry.Uj[Linear.mm] > maxUj)
					txtJointUjWarning = string.Format(GeneralResource.HintJointUjSize, minUj, maxUj);

				// A warning is added only when its text was replaced. The same texts later become
				// extra red rows under the Console corbel row.
				if(txtJointRjWarning != "OK")
					Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.JointRjHint, txtJointRjWarning);
				if (txtJointTjWarning != "OK")
					Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.JointTjHint, txtJointTjWarning);
				if (txtJointUjWarning != "OK")
					Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.JointUjHint, txtJointUjWarning);
			}


			// Type "K" checks only Tj, with the wider range 10 to 50 mm.
			if (Position.ConstructiveSpec.CorbelType == "K")
			{
				double minTj = 10;
				double maxTj = 50;
				if (Position.Geometry.Tj[Linear.mm] < minTj || Position.Geometry.Tj[Linear.mm] > maxTj)
					txtJointTjWarning = string.Format(GeneralResource.HintJointTjSize, minTj, maxTj);

				if (txtJointTjWarning != "OK")
					Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.JointTjHint, txtJointTjWarning);
			}

		
			// Column longitudinal bar diameter against the anchor's minimum. The hint shows the
			// anchor diameter with format "#", so 20.0 prints as "20".
			if (Position.ConstructiveSpec.ColReDs[Linear.mm] < minDsLcol &&
				(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint))
			{
				txtMinLColReDHint = string.Format(GeneralResource.HintColRelMinD, Position.ConstructiveSpec.DAnker[Linear.mm].ToString("#"), minDsLcol);
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintColRelMinD_CheckL1, txtMinLColReDHint);
			}

			// Stirrup diameter check for the column-type cases. Wall corbels use Dswv and are
			// checked in their own block further down.
			if (Position.ConstructiveSpec.Dsw[Linear.mm] < minDswcol &&
				(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console ||
				 Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint))
			{
				txtMinDSwHint = string.Format(GeneralResource.HintCorbelMinDsw, minDswcol);
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintCorbelMinDsw_CheckBarExtra, txtMinDSwHint);
			}

			// Uses the threshold derived above, so the message shows 10 or MinCvBst.
			if (Position.ConstructiveSpec.Cnom[Linear.mm] < minCnom)
			{
				txtMinCnomHint = string.Format(GeneralResource.HintMinCnom, minCnom);
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.NoBttrfly, txtMinCnomHint);
			}

			// Console: every edge distance around the plate must be at least 40 mm. Example: Bc
			// 280 and B_L 220 gives lcc 30, which triggers the hint.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console &&
				(lcc < 40.0 || ld < 40.0 || lb < 40.0))
			{
				txtMinPLateC1Hint = GeneralResource.HintPlateMinC1;
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintPlateMinC1, txtMinPLateC1Hint);
			}

			// Wall corbels check only the side distances, and only with an elastomer bearing. They
			// write a different text into the same C1 hint slot.
			if ((Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel 
				|| Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel_DPRS) 
				&& (Position.ConstructiveSpec.UseElastomerlager && (lcc < 40.0 || ld < 40.0)))
			{
				txtMinPLateC1Hint = GeneralResource.HintPlateMinC1_BS;
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintPlateMinC1, txtMinPLateC1Hint);
			}

			// la is the distance from the plate to the front edge and must reach 60 mm. Example:
			// Ac 90 and A_L 80 gives 50.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console
				&& la < 60.0)
			{
				txtMinPlateC2Hint = GeneralResource.HintPlateMinC2;
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintPlateMinC2, txtMinPlateC2Hint);
			}


			// Too large an Ac adds two messages but leaves one text in the table.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console && acmm > hcMM)
			{
				txtMinPlateACHint = GeneralResource.HintPlateACHC;
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintPlateACHC, txtMinPlateACHint);
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintPlateAC, GeneralResource.HintPlateAC);
			}

			// Together with the check above, Ac must stay within 0.2·Hc to Hc. Example: Hc 500
			// allows Ac from 100 to 500. Both checks set the same text, so at most one red row
			// appears.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console && acmm < 0.2 * hcMM)
			{
				txtMinPlateACHint = GeneralResource.HintPlateACHC;
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintPlateACHC, txtMinPlateACHint);
			}

			// Corbel length is capped at 2.2·Ac. Example: Ac 150 allows Lc up to 330. The text
			// reuses the bearing-height slot and overwrites a corbel-size hint set earlier.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console
				&& lcMM > 2.2 * acmm)
			{
				txtMinBearingHeightHint = GeneralResource.HintACLC;
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintACLC, GeneralResource.HintACLC);
			}

			// The Ue text also goes into the C1 slot, so it replaces any C1 edge hint in the
			// table. Values print with no decimals.
			if (Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.BeamBeamJoint && tue < tue_min)
			{
				// The table text takes the escaped "&lt;" because it is written into markup. The
				// message list gets a plain "<".
				txtMinPLateC1Hint = string.Format(GeneralResource.HintPlateMinUe, tue.ToString("F0"), tue_min.ToString("F0"), "&lt;");
				//Hinweis ohne "&lt;"... für den Fähnchenbutton
				string minTxtMinPlateUeHint = string.Format(GeneralResource.HintPlateMinUe, tue.ToString("F0"), tue_min.ToString("F0"), "<") ;

				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintPlateMinUe, minTxtMinPlateUeHint);
			}

			// For an obstructed Console bearing, the horizontal load must be at least 20 % of the
			// vertical. Example: Fed 200 kN needs Hed of at least 40 kN.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console
				&& Position.ConstructiveSpec.IsObstructedBearing
				&& Position.DesignLoad.Hed[Pointload.kN] < 0.2 * Position.DesignLoad.Fed[Pointload.kN])
			{
				string txt = string.Format(GeneralResource.RSMinHedHint, Subscript("Ed"));
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.MIN_Hed, txt);
			}

			// A failed VCD check on a Console adds a Hint and a Warning under the same ID.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console
				&& Position.Results.VCD.IsFailed)
			{
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.MUST_BE_VERIFIED, GeneralResource.HintStructDetail);
				Position.Results.AddMsg(EValidationMessageType.Warning, EValidationMessageID.MUST_BE_VERIFIED, GeneralResource.RSVCDBcHint);
			}

			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel_DPRS)
			{
				// Wall-corbel minimum section from the concrete-class dictionaries.
				if (Position.Geometry.Hc[Linear.mm] < minHcbeamDict || Position.Geometry.Bc[Linear.mm] < minBcbeamDict)
				{
					txtMinPlateHCDetailHint = string.Format(GeneralResource.HintBeamMinSize, "min", minBcbeamDict, minHcbeamDict);
					Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintPlateMinC1, txtMinPlateHCDetailHint);
				}

				// The wall-corbel stirrup check compares against the anchor's Dswv, not Dswcol.
				if (Position.ConstructiveSpec.Dsw[Linear.mm] < Position.EVNODORAnchor.Dswv)
				{
					txtMinBeamDSwHint = string.Format(GeneralResource.HintBeamMinDsw, Position.EVNODORAnchor.Thread.ToString("#"), Position.EVNODORAnchor.Dswv.ToString("#"));
					Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintCorbelMinDsw_CheckBarExtra, txtMinBeamDSwHint);
				}

				// With more than one layer, the needed height grows with the layer count.
				if (Position.ConstructiveSpec.EVNODORLayer > 1)
				{
					int n = Position.ConstructiveSpec.EVNODORLayer;
					double mincvoOK = Position.CvEVNODORMinOK;
					double F_EVNODOR = Position.EVNODORAnchor.F_EVNODOR;
					double G_EVNODOR = Position.EVNODORAnchor.G_EVNODOR;
					double thread = Position.EVNODORAnchor.Thread;
					// With head "V", F_EVNODOR is the primary spacing and G_EVNODOR the secondary one, and
					// otherwise they swap. The required height is 2·(cvo − (secondary − thread)/2)
					// + n·secondary.
					double primarySpacing = (Position.ConstructiveSpec.Head == "V") ? F_EVNODOR : G_EVNODOR;
					double secondarySpacing = (Position.ConstructiveSpec.Head == "V") ? G_EVNODOR : F_EVNODOR;
					double edgeDistance = mincvoOK - (secondarySpacing - thread) / 2.0;
					// Example: cvo 40, secondary 80, thread 20 gives an edge of 40 − 30 = 10. Two
					// layers then need 2·10 + 2·80 = 180 mm. Math.Max keeps the larger of this
					// value and the dictionary minimum for the text.
					if (Position.Geometry.Hc[Linear.mm] < 2.0 * edgeDistance + n * secondarySpacing)
					{
						minHcbeamDict = Math.Max(minHcbeamDict, 2.0 * edgeDistance + n * secondarySpacing);
						txtMinPlateHCDetailHint = string.Format(GeneralResource.HintBeamMinSize, "min", minBcbeamDict, minHcbeamDict);

						Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.HintPlateMinC1, txtMinPlateHCDetailHint);
					}
				}
			}

			// Plus-only Console check: the cut-out may take at most half the corbel length or half
			// its height.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console && IsPlusVersionEnabled
				&& (Position.Geometry.Lsc[Linear.mm] > lcMM / 2.0 || Position.Geometry.Evnodor[Linear.mm] > hcMM / 2.0))
			{
				txtCorbelLscEvnodorHint = string.Format(GeneralResource.HintCorbelLscEvnodor, Subscript("c"));
				string txtF = string.Format(GeneralResource.HintCorbelLscEvnodor, "c");
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.CORBEL_LSC_EVNODOR, txtF);
			}

			// Black for both columns. Red cells come from the Span markup inside the strings.
			string strRowColor = "Black";
			string strValueColor = "Black";

			//Header
			WriteFTextBlock(GeneralResource.RSConsBC, null);
			#region Table

			List<List<string>> tableRows = new List<List<string>>();

			// The cover row is always the first row, for every application type.
			List<string> Row = new List<string>
			{
				string.Format("{0} c{1}", GeneralResource.RSHSCPlacement, Subscript("v")) + ":",
				(txtMinCnomHint != "OK") ? string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinCnomHint) : txtMinCnomHint,
			};
			tableRows.Add(Row);

			// Column rows apply only where a column carries the corbel or joint.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console ||
				Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint)
			{
				List<string> Row0 = new List<string>
				{
					GeneralResource.RSColumnDimension + ":",
					(txtMinColSizeHint != "OK") ? string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinColSizeHint) : txtMinColSizeHint,
				};
				tableRows.Add(Row0);
			}

			// The beam-height row exists only for BeamBeamJoint. For Console the same text appears
			// in the corbel-dimension row.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint)
			{
				List<string> Row1 = new List<string>
				{
					GeneralResource.RSBeamH + " :",
					(txtMinBearingHeightHint != "OK") ? string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinBearingHeightHint) : txtMinBearingHeightHint,
				};
				tableRows.Add(Row1);
			}


			// Column bar and column stirrup rows, both for Console and BeamBeamJoint.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console 
				|| Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.BeamBeamJoint)
			{
				List<string> Row2 = new List<string>
				{
					GeneralResource.RSColumnRe + " d" + Subscript("col,L") + ":",
					(txtMinLColReDHint != "OK") ? string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinLColReDHint) : txtMinLColReDHint,
				};
				tableRows.Add(Row2);

				List<string> Row3 = new List<string>
				{
					GeneralResource.RSColumnStirrup + " d" + Subscript("sw") + ":",
					(txtMinDSwHint != "OK") ? string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinDSwHint) : txtMinDSwHint,
				};
				tableRows.Add(Row3);
			}
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console)
			{
				// In the plus version with an Lsc/Evnodor hint, both texts share the corbel-dimension
				// row, and the size hint comes first.
				if (IsPlusVersionEnabled && txtCorbelLscEvnodorHint != "OK")
				{
					// Both the size hint and the Lsc/Evnodor hint present: the second goes on an
					// unlabelled follow-up row.
					if (txtMinBearingHeightHint != "OK")
					{
						List<string> Row4 = new List<string>
						{
							GeneralResource.RSCorbelDimension + " ",
							string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinBearingHeightHint),
						};
						tableRows.Add(Row4);

						List<string> Row5 = new List<string>
						{
							"",
							string.Format("<Span Foreground=\"Red\">{0}</Span>", txtCorbelLscEvnodorHint),
						};
						tableRows.Add(Row5);
					}
					else
					{
						List<string> Row6 = new List<string>
						{
							GeneralResource.RSCorbelDimension + " ",
							string.Format("<Span Foreground=\"Red\">{0}</Span>", txtCorbelLscEvnodorHint),
						};
						tableRows.Add(Row6);
					}
				}
				else
				{
					List<string> Row7 = new List<string>
					{
						GeneralResource.RSCorbelDimension + " ",
						(txtMinBearingHeightHint != "OK") ? string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinBearingHeightHint) : txtMinBearingHeightHint,
					};
					tableRows.Add(Row7);
				}

				// Joint warnings from the T/K checks each get their own unlabelled row under the
				// corbel row. Types other than T or K leave all three texts "OK".
				if (txtJointRjWarning != "OK" || txtJointTjWarning != "OK" || txtJointUjWarning != "OK")
				{
					if (txtJointRjWarning != "OK")
					{
						List<string> RowH = new List<string>
						{
							"",
							string.Format("<Span Foreground=\"Red\">{0}</Span>", txtJointRjWarning),
						};
						tableRows.Add(RowH);
					}

					if (txtJointTjWarning != "OK")
					{
						List<string> RowT = new List<string>
						{
							"",
							string.Format("<Span Foreground=\"Red\">{0}</Span>", txtJointTjWarning),
						};
						tableRows.Add(RowT);
					}

					if (txtJointUjWarning != "OK")
					{
						List<string> RowU = new List<string>
						{
							"",
							string.Format("<Span Foreground=\"Red\">{0}</Span>", txtJointUjWarning),
						};
						tableRows.Add(RowU);
					}
				}
				// With any plate hint, a labelled header row is followed by one red row per hint.
				if (txtMinPLateC1Hint != "OK" || txtMinPlateC2Hint != "OK" || txtMinPlateACHint != "OK")
				{
					List<string> Row8 = new List<string>
					{
						GeneralResource.RSBearingPlate + " ",
						"",
					};
					tableRows.Add(Row8);

					if (txtMinPLateC1Hint != "OK")
					{
						List<string> Row9 = new List<string>
						{
							"",
							string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinPLateC1Hint),
						};
						tableRows.Add(Row9);
					}

					if (txtMinPlateC2Hint != "OK")
					{
						List<string> Row10 = new List<string>
						{
							"",
							string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinPlateC2Hint),
						};
						tableRows.Add(Row10);
					}

					if (txtMinPlateACHint != "OK")
					{
						List<string> Row11 = new List<string>
						{
							"",
							string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinPlateACHint),
						};
						tableRows.Add(Row11);
					}
				}
				else
				{
					// All plate hints are "OK" here, so this row prints "OK".
					List<string> Row12 = new List<string>
					{
						GeneralResource.RSBearingPlate + " :",
						txtMinPLateC1Hint,
					};
					tableRows.Add(Row12);
				}

				// Only a non-empty solution adds the message and the ratio row. The ratio prints
				// with two decimals, for example 0.35.
				if (Position.Results.VHSCCS.Ac_z0 < 0.4 || Position.Results.VHSCCS.Ac_z0 > 2.0)
				{
					if (Position.Results.SolutionName != "")
					{
						Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.acz_wrong, GeneralResource.HintAcZ0);

						List<string> Row17 = new List<string>();
						Row17.Add("0.4 ≤ a" + Subscript("c") + " / z" + Subscript("0") + " ≤ 2.0:");
						Row17.Add("<Span Foreground=\"Red\">a" + Subscript("c") + " / z" + Subscript("0") + " = " + Position.Results.VHSCCS.Ac_z0.ToString("F2") + " (" + GeneralResource.NotFullfilled + ")</Span>");
						tableRows.Add(Row17);
					}
				}
			}

			// The plate-width message goes only to the message list, with no table row. The BL_min
			// limit prints with no decimals.
			if (Position.Results.VHSCCS.BL_min > Position.Geometry.B_L[Linear.mm] && Position.Results.SolutionName != "")
			{
				Position.Results.AddMsg(EValidationMessageType.Hint, EValidationMessageID.WrongBl, string.Format(GeneralResource.RSMinBLHint2, Position.Results.VHSCCS.BL_min.ToString("F0")));
			}

			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel_DPRS)
			{
				// Same condition as the minimum-size check above. A false result leaves the text
				// "OK" and uncolored. With more than one layer, minHcbeamDict may have grown
				// above, so this test uses the raised height.
				if (Position.Geometry.Hc[Linear.mm] < minHcbeamDict || Position.Geometry.Bc[Linear.mm] < minBcbeamDict)
					 txtMinPlateHCDetailHint = string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinPlateHCDetailHint);

				List<string> Row4 = new List<string>
					{
						GeneralResource.RSMinSize,
						txtMinPlateHCDetailHint,
					};
				tableRows.Add(Row4);

				// The stirrup text is colored here, not when it was created, because wall-corbel
				// rows carry their own markup.
				if (Position.ConstructiveSpec.Dsw[Linear.mm] < Position.EVNODORAnchor.Dswv)
					txtMinBeamDSwHint = string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinBeamDSwHint);

				List<string> Row2 = new List<string>
					{
						GeneralResource.RSStirrup + " d" + Subscript("sw") + ":",
						txtMinBeamDSwHint,
					};
				tableRows.Add(Row2);

				// A plate wider than the corbel makes the plate-width hint, which gets its own row
				// with any C1 hint below it.
				if (Position.Geometry.Bc[Linear.mm] < Position.Geometry.B_L[Linear.mm])
				{
					txtMinPlateWidthHint = GeneralResource.RSInvalidBearingSize;
				}

				if (txtMinPlateWidthHint != "OK")
				{
					txtMinPlateWidthHint = string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinPlateWidthHint);
					List<string> Row3 = new List<string>
						{
							GeneralResource.RSBearingPlate + " :",
							txtMinPlateWidthHint,
						};
					tableRows.Add(Row3);
					if (txtMinPLateC1Hint != "OK")
					{
						txtMinPLateC1Hint = string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinPLateC1Hint);
						List<string> Row301 = new List<string>
						{
								"",
								txtMinPLateC1Hint,
						};
						tableRows.Add(Row301);
					}
				}
				else
				{
					// With no width problem, the plate row shows either the C1 hint in red or the
					// "OK" text.
					if (txtMinPLateC1Hint != "OK")
					{
						txtMinPLateC1Hint = string.Format("<Span Foreground=\"Red\">{0}</Span>", txtMinPLateC1Hint);

						List<string> Row3 = new List<string>
						{
							GeneralResource.RSBearingPlate + " :",
							txtMinPLateC1Hint,
						};
						tableRows.Add(Row3);
					}
					else
					{
						List<string> Row3 = new List<string>
						{
							GeneralResource.RSBearingPlate + " :",
							txtMinPlateWidthHint,
						};
						tableRows.Add(Row3);
					}
				}
			}


			// One width entry for two columns: only the label column gets a fixed width of 180.
			List<int> BerechnungStandTab = new List<int>() { 180 };
			// Writes the check table as a two-column block, with the alignment strings passed in
			// the order the helper expects.
			WriteTableBlock(2, "", null, tableRows, null, null, strRowColor, strValueColor, false, BerechnungStandTab, null, "Left", "Left", "Left", "Center");

			#endregion Table 
		}

		/// <summary>
		/// Eintraege zum Nachweisprotokoll im RTF hinzufuegen
		/// </summary>
		/// <param name="results"></param>
		private void ResumeOfProofText(IResults results)
		{
			// Writes the proof table for one result. It repeats one pattern per check: set the row
			// label and headline, add either a placeholder row or the computed values, write a
			// block, then clear the rows. headline and rowContent are reused, so each block must
			// set every headline cell that differs from the one before.
			string strRowColor = "Black";
			string strValueColor = "Black";
			string strConcrete = Position.ConstructiveSpec.Concrete;
			double bcMM = Position.Geometry.Bc[Linear.mm];
			double lcMM = Position.Geometry.Lc[Linear.mm];
			CultureInfo invariantCultureInfo = CultureInfo.InvariantCulture;

			// Placeholder row for when there is no named solution. Each block copies it so that
			// later edits of rowContent[0] do not change rows already added.
			List<string> rowContent = new List<string> { "", "n/a", "n/a", "n/a" };

			WriteFTextBlock(GeneralResource.RSBemNachZulassung, null);
			#region Table

			List<string> headline = new List<string> { "", "F" + Subscript("Ed") + "[kN]", "F" + Subscript("Rd,LP") + "[kN]", GeneralResource.RSUtilisation };
			List<int> NachTabWidth = new List<int>() { 150, 85, 85, 85 };
			List<List<string>> tableRows = new List<List<string>>();

			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console)
			{
				#region Console
				// Each check block runs only when the solver filled that part of the result, so
				// Console reports leave out checks that were not computed.
				if (results.VSRC != null)
				{
					rowContent[0] = GeneralResource.RSCorbelShear;
					headline[2] = "V" + Subscript("Rd,max") + "[kN]";
					if (results == null || results.SolutionName == "")
					{
						// Without a solution name the row shows "n/a" in every value column.
						tableRows.Add(new List<string>(rowContent));
					}
					else
					{
						// Forces come in N and are shown in kN with one decimal. Utilisation above
						// 1 is shown in red, for example Beta 1.05 prints as 105.00 % in red.
						List<string> newRowContent = new List<string>()
						{
							rowContent[0],
							Position.DesignLoad.Fed[Pointload.kN].ToString("F1"),
							(results.VSRC.VRdmax / 1000).ToString("F1"),
							(results.VSRC.Beta > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VSRC.Beta.ToString("P", invariantCultureInfo)) : results.VSRC.Beta.ToString("P", invariantCultureInfo)
						};
						tableRows.Add(newRowContent);
					}
					WriteTableBlock(4, "", headline, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth);

					tableRows.Clear();
				}

				// Anchor tension: the design resistance is the provided steel area times fyd,
				// divided by 1000 for kN.
				if (results.VHSCCS != null)
				{
					rowContent[0] = GeneralResource.RSHSCTension;
					headline[1] = "Z" + Subscript("Ed") + "[kN]";
					headline[2] = "Z" + Subscript("Rd") + "[kN]";
					if (results == null || results.SolutionName == "")
					{
						tableRows.Add(new List<string>(rowContent));
					}
					else
					{
						List<string> newRowContent = new List<string>()
						{
							rowContent[0],
							(results.VHSCCS.Zed / 1000).ToString("F1"),
							(results.VHSCCS.AsHSCvorh * results.VCALPAR.fyd / 1000).ToString("F1"),
							(results.VHSCCS.Beta > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VHSCCS.Beta.ToString("P", invariantCultureInfo)) : results.VHSCCS.Beta.ToString("P", invariantCultureInfo)
						};
						tableRows.Add(newRowContent);
					}
					WriteTableBlock(4, "", headline, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth);

					tableRows.Clear();
				}

				// Corbel type "M" has no joint check, even when VSJ is filled.
				if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console && Position.ConstructiveSpec.CorbelType != "M")
				{
					if (results.VSJ != null)
					{
						// T and K joints report forces in kN, and the other types report stresses
						// in N/mm². The Vedj/Vrdj values are therefore printed without the /1000
						// step in that branch.
						if (Position.ConstructiveSpec.CorbelType == "T" || Position.ConstructiveSpec.CorbelType == "K")
						{
							rowContent[0] = GeneralResource.RSShearJoint;
							headline[1] = "V" + Subscript("Ed") + "[kN]";
							headline[2] = "V" + Subscript("Rdj") + "[kN]";
							if (results == null || results.SolutionName == "")
							{
								tableRows.Add(new List<string>(rowContent));
							}
							else
							{
								List<string> newRowContent = new List<string>()
								{
									rowContent[0],
									Position.DesignLoad.Fed[Pointload.kN].ToString("F1"),
									(results.VSJ.Vrdj / 1000.0).ToString("F1"),
									results.VSJ.Beta.ToString("P"),
								};
								tableRows.Add(newRowContent);
							}
						}
						else
						{
							rowContent[0] = GeneralResource.RSShearJoint;
							headline[1] = "V" + Subscript("Ed") + "[N/mm²]";
							headline[2] = "V" + Subscript("Rdi") + "[N/mm²]";
							if (results == null || results.SolutionName == "")
							{
								tableRows.Add(new List<string>(rowContent));
							}
							else
							{
								List<string> newRowContent = new List<string>()
								{
									rowContent[0],
									results.VSJ.Vedj.ToString("F1"),
									results.VSJ.Vrdj.ToString("F1"),
									results.VSJ.Beta.ToString("P"),
								};
								tableRows.Add(newRowContent);
							}
						}
						WriteTableBlock(4, "", headline, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth);

						tableRows.Clear();
					}
				}

				// Headline cells 1 and 2 are set again because the tension block above changed
				// them.
				if (results.VCCF != null)
				{
					headline[1] = "F" + Subscript("Ed") + "[kN]";
					headline[2] = "F" + Subscript("Rd,LP") + "[kN]";
					rowContent[0] = GeneralResource.RSConComp;
					if (results == null || results.SolutionName == "")
					{
						tableRows.Add(new List<string>(rowContent));
					}
					else
					{
						List<string> newRowContent = new List<string>()
						{
							rowContent[0],
							Position.DesignLoad.Fed[Pointload.kN].ToString("F1"),
							(results.VCCF.FRdLP/1000).ToString("F1"),
							(results.VCCF.Beta > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VCCF.Beta.ToString("P", invariantCultureInfo)) : results.VCCF.Beta.ToString("P", invariantCultureInfo),
						};
						tableRows.Add(newRowContent);
					}
					WriteTableBlock(4, "", headline, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth);
					tableRows.Clear();
				}

				// The anchorage force check is shown when there is more than one layer, Bc is
				// below its minimum, or Lc is below its minimum. Otherwise only the overlap result
				// "verified"/"not verified" is printed. Example: one layer, Bc and Lc at or above
				// their minimums gives the overlap row.
				if (results.VHSCAC != null)
				{
					double minBcDict = Position.EVNODORAnchor.MinBcDict[strConcrete];
					double minLcDict = Position.EVNODORAnchor.MinLcDict[strConcrete];

					rowContent[0] = GeneralResource.RSHSCAnchorage;
					if (!(results.VHSCCS.nLayer <= 1
						&& bcMM >= minBcDict)
						|| lcMM < minLcDict)
					{
						headline[1] = "Z" + Subscript("Ed") + "[kN]";
						headline[2] = "Z" + Subscript("Rd") + "[kN]";
						if (results == null || results.SolutionName == "")
						{
							tableRows.Add(new List<string>(rowContent));
						}
						else
						{
							List<string> newRowContent = new List<string>()
							{
								rowContent[0],
								(results.VHSCAC.Zed / 1000).ToString("F1"),
								(results.VHSCAC.Zrd / 1000).ToString("F1"),
								(results.VHSCAC.Beta > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VHSCAC.Beta.ToString("P", invariantCultureInfo)) : results.VHSCAC.Beta.ToString("P", invariantCultureInfo),
							};

							tableRows.Add(newRowContent);
						}
						WriteTableBlock(4, "", headline, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth);

						tableRows.Clear();

					}
					else
					{
						headline[1] = "ü" + Subscript("min") + " [mm]";
						headline[2] = "ü [mm]";
						if (results == null || results.SolutionName == "")
						{
							tableRows.Add(new List<string> { rowContent[0], "", "n/a", "" });
						}
						else
						{
							List<string> newRowContent = new List<string>()
							{
								rowContent[0],
								"",
								(results.VHSCAC.Uemin/results.VHSCAC.Ue > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", GeneralResource.RSNotVerified) : GeneralResource.RSVerified,
								""
							};
							tableRows.Add(newRowContent);
						}
						// No headline, so the overlap row stands on its own under the previous
						// block.
						WriteTableBlock(4, "", null, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth, null, "Center", "Center", "Left", "Center");
					}
					tableRows.Clear();
				}

				// Column anchorage is reported only as verified or not. A solver comment equal to
				// the quoted text replaces the verdict with the "requires verification" message.
				if (results.VHSCACOL != null)
				{
					rowContent[0] = GeneralResource.RSHSCAnchorageColumn;
					headline[1] = "rqd. n" + Subscript("col,w");
					headline[2] = "prov. n" + Subscript("col,w");
					if (results == null || results.SolutionName == "")
					{
						tableRows.Add(new List<string> { rowContent[0], "", "n/a", "" });
					}
					else
					{
						string sActBeta = (results.VHSCACOL.Beta > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", GeneralResource.RSNotVerified) : GeneralResource.RSVerified;
						if (results.VHSCACOL.Comment == "invalid column size for HBS-05-SG")
							sActBeta = string.Format("<Span Foreground=\"Red\">{0}</Span>", GeneralResource.RSRqdVerifyM);
						List<string> newRowContent = new List<string>
						{
							rowContent[0],
							"",
							sActBeta,
							""
						};
						tableRows.Add(newRowContent);
					}
					// A wide centre column holds the verdict text, while the outer value columns
					// are narrow placeholders.
					List<int> NachTabWidth1 = new List<int>() { 150, 15, 225, 15 };
					WriteTableBlock(4, "", null, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth1, null, "Center", "Center", "Left", "Center");

					tableRows.Clear();
				}

				// Crack width appears only in the plus version and only when the position asks for
				// that check. The anchor diameter is compared with DAlim.
				if (results.VCW != null && IsPlusVersionEnabled)
				{
					if (Position.IsCW2Verify)
					{
						rowContent[0] = GeneralResource.RSCrackWidth;
						headline[1] = "d" + Subscript("A") + "[mm]";
						headline[2] = "d" + Subscript("A,lim") + "[mm]";
						if (results == null || results.SolutionName == "")
						{
							tableRows.Add(new List<string>(rowContent));
						}
						else
						{
							List<string> newRowContent = new List<string>()
							{
								rowContent[0],
								results.VHSCCS.DA.ToString("F1"),
								results.VCW.DAlim.ToString("F1"),
								(results.VCW.Beta > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VCW.Beta.ToString("P", invariantCultureInfo)) : results.VCW.Beta.ToString("P", invariantCultureInfo),
							};
							tableRows.Add(newRowContent);
						}
						WriteTableBlock(4, "", headline, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth);

						tableRows.Clear();
					}
				}

				#endregion
			}
			else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel
					|| Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel_DPRS)
			{
				#region WallCorbel

				// Wall corbels report anchorage first, then beam shear, then the design rules row.
				if (results.VHSCAC != null)
				{
					double minBcbeamDict = Position.EVNODORAnchor.MinBcbeamDict[strConcrete];
					double minHcbeamDict = Position.EVNODORAnchor.MinHcbeamDict[strConcrete];

					rowContent[0] = GeneralResource.RSHSCAnchorageBearing;

					// Force check when the section is below either beam minimum or there is more
					// than one layer. Otherwise a bond length check is shown.
					if ((minBcbeamDict > Position.Geometry.Bc[Linear.mm] || minHcbeamDict > Position.Geometry.Hc[Linear.mm])
						|| results.VHSCCS.nLayer > 1)
					{
						headline[1] = "Z" + Subscript("Ed") + "[kN]";
						headline[2] = "Z" + Subscript("Rd") + "[kN]";

						double Betavorh = results.VHSCAC.Zed / results.VHSCAC.Zrd;
						// Here a zero CvBst, not an empty SolutionName, marks a result without
						// geometry.
						if (results == null || Position.Results.VCALPAR.CvBst == 0.0)
						{
							tableRows.Add(new List<string>(rowContent));
						}
						else
						{
							List<string> newRowContent = new List<string>()
							{
								rowContent[0],
								(results.VHSCAC.Zed / 1000).ToString("F1"),
								(results.VHSCAC.Zrd / 1000).ToString("F1"),
								(Betavorh > 1) ? string.Format("= <Span Foreground=\"Red\">{0}</Span>", Betavorh.ToString("P", invariantCultureInfo)) : string.Format("= {0}" , Betavorh.ToString("P", invariantCultureInfo)),
							};
							tableRows.Add(newRowContent);
						}
						WriteTableBlock(4, "", headline, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth);
						tableRows.Clear();
					}
					else
					{
						headline[1] = "l" + Subscript("bd,prov") + "[mm]";
						headline[2] = "l" + Subscript("bd,rqd") + "[mm]";
						// Required length is the larger of Uemin + AL and 6.7 thread diameters.
						// Example: thread 20 gives 134, so with Uemin + AL = 120 the value is 134.
						double uubVorhMax = Math.Max(results.VHSCAC.Uemin + results.VHSCAC.AL, 6.7 * Position.EVNODORAnchor.Thread);
						double a_l2 = (Position.ConstructiveSpec.UseElastomerlager) ? Position.Geometry.A_L2[Linear.mm] : 0.0;
						// Provided length is A minus the cover, minus A_L2 when an elastomer
						// bearing is used.
						double lbd_vorh = Position.Geometry.A[Linear.mm] - results.VCALPAR.CvBst - a_l2;
						// Example: A 300, CvBst 30, no elastomer gives 270, and 134 / 270 ≈ 49.6
						// %.
						double Beta_Prov = uubVorhMax / lbd_vorh;
						List<string> tmpLstRow = new List<string>()
						{
							GeneralResource.RSHSCAnchorageBearing,
							lbd_vorh.ToString("F1"),
							uubVorhMax.ToString("F1"),
							(Beta_Prov > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", Beta_Prov.ToString("P", invariantCultureInfo)) : Beta_Prov.ToString("P", invariantCultureInfo),
						};
						tableRows.Add(tmpLstRow);
						WriteTableBlock(4, "", headline, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth);
						tableRows.Clear();
					}
					// SF
					double annehm = results.VHSCAC.Uemin / results.VHSCAC.Ue;
					// The overlap row appears only when Uemin/Ue is above 1 or negative. A
					// negative ratio prints as a red "∞". The empty label places it under the
					// anchorage row.
					if (annehm > 1 || annehm < 0)
					{
						headline[1] = "ü" + Subscript("min") + "[mm]";
						headline[2] = "ü" + Subscript("prov") + "[mm]";

						List<string> tmpLstRow = new List<string>()
						{
							"",
							results.VHSCAC.Uemin.ToString("F0", invariantCultureInfo),
							results.VHSCAC.Ue.ToString("F0", invariantCultureInfo),
							(annehm < 0) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", "∞") : (annehm > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", annehm.ToString("P", invariantCultureInfo)) : annehm.ToString("P", invariantCultureInfo)
						};
						tableRows.Add(tmpLstRow);
						WriteTableBlock(4, "", headline, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth);
						tableRows.Clear();
					}
				}
				tableRows.Clear();
				// Vertikalrippe
				if (results.VSRC != null)
				{
					rowContent[0] = GeneralResource.RSBeamShear;
					headline[1] = "V" + Subscript("Ed") + "[kN]";
					headline[2] = "V" + Subscript("Rd,max") + "[kN]";
					if (results == null || Position.Results.VCALPAR.CvBst == 0.0)
					{
						tableRows.Add(new List<string>(rowContent));
					}
					else
					{
						// If the reduced shear stays within the concrete resistance, the VRd,c row
						// is shown in place of VRd,max. Example: VEdred/VRdc 0.8 shows 80 %
						// against VRd,c.
						if (results.VSRC.VEdred / results.VSRC.VRdc <= 1.0)
						{
							headline[2] = "V" + Subscript("Rd,c") + "[kN]";
							List<string> newRowContent = new List<string>
							{
								rowContent[0],
								Position.DesignLoad.Ved[Pointload.kN].ToString("F1"),
								(results.VSRC.VRdc/1000).ToString("F1"),
								(results.VSRC.VEdred/results.VSRC.VRdc).ToString("P", invariantCultureInfo),
							};
							tableRows.Add(newRowContent);
						}
						else
						{
							List<string> newRowContent = new List<string>
							{
								rowContent[0],
								Position.DesignLoad.Ved[Pointload.kN].ToString("F1"),
								(results.VSRC.VRdmax/1000).ToString("F1"),
								(results.VSRC.Beta > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", results.VSRC.Beta.ToString("P", invariantCultureInfo)) : results.VSRC.Beta.ToString("P", invariantCultureInfo),
							};
							tableRows.Add(newRowContent);
						}
					}
					WriteTableBlock(4, "", headline, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth);

					tableRows.Clear();
				}
				// The design-rules row is always written for wall corbels. A named solution reads
				// its verdict from VHSCACOL.
				rowContent[0] = GeneralResource.RSDesignRules;
				if (results == null || results.SolutionName == "")
				{
					tableRows.Add(new List<string> { rowContent[0], "", "n/a", "" });
				}
				else
				{
					string sActBeta = (results.VHSCACOL.Beta > 1) ? string.Format("<Span Foreground=\"Red\">{0}</Span>", GeneralResource.RSNotVerified) : GeneralResource.RSVerified;
					if (results.VHSCACOL.Comment == "invalid column size for HBS-05-SG")
						sActBeta = string.Format("<Span Foreground=\"Red\">{0}</Span>", GeneralResource.RSRqdVerifyM);
					List<string> newRowContent = new List<string>
					{
						rowContent[0],
						"",
						sActBeta,
						""
					};
					tableRows.Add(newRowContent);
				}
				List<int> NachTabWidth1 = new List<int>() { 150, 15, 225, 15 };
				WriteTableBlock(4, "", null, tableRows, null, null, strRowColor, strValueColor, false, NachTabWidth1, null, "Center", "Center", "Left", "Center");

				tableRows.Clear();
				#endregion
			}

			// Same failure criteria as BG_Result. The red summary line is written only for a named
			// solution with geometry.
			if (results.IsFailed || !IsBoundaryConditionOK
				|| results.VHSCCS.Ac_z0 < 0.4 || results.VHSCCS.Ac_z0 > 2.0
				|| Position.Geometry.B_L[Linear.mm] < results.VHSCCS.BL_min)
			{
				if (results.SolutionName != "" && Position.Results.VCALPAR.CvBst != 0.0)
					WriteFLine(GeneralResource.NotAllSingleProofsAreSuccessful, "Red", true, "Center", "16"); 
			}
			else
			{
				// A non-console result without geometry ends the section with no summary line.
				if (Position.ConstructiveSpec.ApplicationTyp != EApplicationTyp.Console && Position.Results.VCALPAR.CvBst == 0.0)
				{
					return;
				}
				// The green line needs a named solution. IsFailed is checked again, though this
				// branch already excludes it.
				if (results.SolutionName != "" && !results.IsFailed)
					WriteFLine(GeneralResource.ProofsAreSuccessful, "Green", true, "Center", "16");

			}

			#endregion Table 
		}

		/// <summary>
		/// Eintraege zum EVNODOR-Selection im RTF hinzufuegen
		/// </summary>
		/// <param name="results"></param>
		private void EVNODORSelectionText(IResults results)
		{
			string strRowColor = "Black";
			string strValueColor = "Black";

			// The anchor and stirrup tables are skipped entirely without a named solution or
			// geometry.
			if (results == null || results.SolutionName == "" || Position.Results.VCALPAR.CvBst == 0.0)
			{
				return;
			}

			#region TableAnchor

			#region new

			// Five base columns. The two types named below add X and Y for seven.
			List<string> headline = new List<string> { "", GeneralResource.RSCount, GeneralResource.RSHSCType, "L [mm]", GeneralResource.AnchorHeader };
			// The EVNODOR-H-G and HBS-05-SG types add the X/Y position columns and use the
			// seven-column layout.
			if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
			{
				headline.Add("X [mm]");
				headline.Add("Y [mm]");
			}

			// Two width sets matching the 5- and 7-column layouts. The choice further down must
			// use the same type test as the headline.
			List<int> EVNODORTabWidthNoBg = new List<int>() { 100, 75, 75, 65, 85 };
			List<int> EVNODORTabWidthBg = new List<int>() { 80, 40, 85, 50, 40, 50, 50 };
			List<List<string>> TableRows = new List<List<string>>();

			WriteFTextBlock(GeneralResource.RSHSCOutput, null);

			#endregion
			// First layer row. The length column is filled only for Console, and other types print
			// "-".
			List<string> Row = new List<string>
			{
				"1. EVNODOR-" + GeneralResource.RSLayer,
				results.VCD.nEVNODOR1.ToString(),
				results.VHSCCS.EVNODORType + "-" + results.VHSCCS.DA.ToString("#"),
				(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console) ? results.VHSCCS.L_EVNODOR.ToString("#") : "-",
				results.VHSCCS.EVNODORHead
			};

			if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
			{
				Row.Add(results.VHSCCS.XHSCBG.ToString("#"));
				Row.Add(results.VHSCCS.YHSCBG.ToString("#"));
			}

			TableRows.Add(Row);

			// A second anchor type in the same layer gets an extra row. Its count is nEVNODOR1,
			// doubled for double corbels.
			if (results.VHSCCS.EVNODORType2 != "")
			{
				int numberOfSw = results.VCD.nEVNODOR1;
				// The count is doubled for a double corbel. The first row still prints nEVNODOR1
				// without doubling.
				if (Position.ConstructiveSpec.IsDoubleCorbel)
					numberOfSw *= 2;

				List<string> RowB = new List<string>()
				{
					"",
					numberOfSw.ToString(),
					results.VHSCCS.EVNODORType2 + "-" + results.VHSCCS.DA.ToString("#"),
					(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console) ? results.VHSCCS.L_EVNODOR_2.ToString("#") : "-",
					results.VHSCCS.EVNODORHead
				};
				TableRows.Add(RowB);
			}

			// Second layer row. Its own count nEVNODOR2 is printed undoubled, and numberOfSw
			// carries the doubled value into the secondary-type row.
			if (results.VHSCCS.nLayer == 2)
			{
				int numberOfSw = results.VCD.nEVNODOR2;
				if (Position.ConstructiveSpec.IsDoubleCorbel)
					numberOfSw *= 2;

				double LHSC = results.VHSCCS.L_EVNODOR;
				// For the two X/Y types, the second layer is shorter by one anchor diameter.
				// Example: L 400 and DA 20 gives 380, and X is shifted back by the same 20.
				if(results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
					LHSC -= results.VHSCCS.DA;

				List<string> Row2 = new List<string>()
				{
					"2. EVNODOR-" + GeneralResource.RSLayer,
					results.VCD.nEVNODOR2.ToString(),
					results.VHSCCS.EVNODORType + "-" + results.VHSCCS.DA.ToString("#"),
					(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console) ? LHSC.ToString("#") : "-",
					results.VHSCCS.EVNODORHead
				};

				if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
				{
					Row2.Add((results.VHSCCS.XHSCBG - results.VHSCCS.DA).ToString("#"));
					Row2.Add(results.VHSCCS.YHSCBG.ToString("#"));
				}

				TableRows.Add(Row2);

				if (results.VHSCCS.EVNODORType2 != "")
				{

					List<string> Row2B = new List<string>()
					{
						"",
						numberOfSw.ToString(),
						results.VHSCCS.EVNODORType2 + "-" + results.VHSCCS.DA.ToString("#"),
						(Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console) ? results.VHSCCS.L_EVNODOR_2.ToString("#") : "-",
						results.VHSCCS.EVNODORHead
					};
					TableRows.Add(Row2B);
				}
			}

			if (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG")
				WriteTableBlock(7, "", headline, TableRows, null, null, strRowColor, strValueColor, false, EVNODORTabWidthBg, null, "Right", "Right", "Left", "Center");
			else
				WriteTableBlock(5, "", headline, TableRows, null, null, strRowColor, strValueColor, false, EVNODORTabWidthNoBg, null, "Right", "Right", "Left", "Center");

			TableRows.Clear();

			// Console note with 15·DA. Example: DA 20 prints 300.
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console
				&& (results.VHSCCS.EVNODORType == "EVNODOR-H-G" || results.VHSCCS.EVNODORType == "HBS-05-SG"))
				WriteFLine(string.Format(GeneralResource.RSHSCBGHint, Subscript("A"), (15 * results.VHSCCS.DA).ToString("#")));

			#endregion
			// The stirrup tables always follow the anchor table, after the same early-return
			// checks.
			AddStirrupSelectionText(results);
		}

		/// <summary>
		/// Writes the stirrup tables: the vertical stirrups at the anchor heads, then the
		/// horizontal and vertical corbel stirrups chosen by K1 and K2, and finally the column
		/// loops for Console. Lengths are cut down where a bar runs into the cut-out given by Lsc
		/// and Evnodor.
		/// </summary>
		private void AddStirrupSelectionText(IResults results)
		{
			IPosition position = Position;
			string strRowColor = "Black";
			string strValueColor = "Black";
			string strNote = "";
			List<int> EVNODORTabWidthBg1 = new List<int>() { 120, 55, 55, 55, 55, 55 };
			#region TableStirrup
			List<string> headline;
			List<List<string>> TableRows;

			WriteFTextBlock(GeneralResource.RSStirrupOutput,null);

			// Double console corbels need stirrups on both sides, so counts are multiplied by 2.
			int maxSmUnten = (position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console && position.ConstructiveSpec.IsDoubleCorbel) ? 2 : 1;
			headline = new List<string>{"", GeneralResource.RSCount, "Ø[mm]", "L" + Subscript("1") + "[mm]", "L" + Subscript("2") + "[mm]", "sw[mm]"};
			TableRows = new List<List<string>>();
			#region BEKASTEN

			double bc_mm = position.Geometry.Bc[Linear.mm];
			double hc_mm = position.Geometry.Hc[Linear.mm];
			double lc_mm = position.Geometry.Lc[Linear.mm];
			double evnodor_mm = position.Geometry.Evnodor[Linear.mm];
			double lsc_mm = position.Geometry.Lsc[Linear.mm];
			double ac_mm = position.Geometry.Ac[Linear.mm];
			double cvBst = position.Results.VCALPAR.CvBst;
			double cvEVNODORKopf = position.Results.VCALPAR.CvEVNODORKopf_o;
			double mindstrandabst = position.EVNODORAnchor.C_EVNODOR;
			double erlAbstYV = position.EVNODORAnchor.E_EVNODOR;
			double erlAbstFe_V_EVNODOR = position.EVNODORAnchor.F_EVNODOR;
			double erlAbstGe_V_EVNODOR = position.EVNODORAnchor.G_EVNODOR;
			double erlAbstHe_V_EVNODOR = position.EVNODORAnchor.H_EVNODOR;
			string headType = position.Results.VHSCCS.EVNODORHead;

			// Same swap as for the wall-corbel height: head "V" uses F as the angle spacing and G
			// as the other, and any other head swaps them.
			double winkelAbst = (headType == "V") ? erlAbstFe_V_EVNODOR : erlAbstGe_V_EVNODOR;
			double uwinkelAbst = (headType == "V") ? erlAbstGe_V_EVNODOR : erlAbstFe_V_EVNODOR;
			double swh = results.VSC.Dswh;
			double swv = results.VSC.Dswv;

			double LswVer_b = results.VSC.LswVer_b;
			double LswVer_b2 = results.VSC.LswVer_b2;

			// The cut-out correction applies only when both cut-out sizes are positive.
			if (lsc_mm > 0 && evnodor_mm > 0)
			{
				// If the vertical leg falls inside the cut-out, its b length is shortened by the
				// overlap times evnodor/lsc. Example: overlap 30, evnodor 100, lsc 200 takes off 15.
				double astartVar = lc_mm - cvBst - erlAbstHe_V_EVNODOR - (swv / (double)2);
				// astartVar is the horizontal position of the head stirrup measured from the
				// corbel root. The correction applies when it lies past Lc − Lsc, that is inside
				// the cut-out.
				if (astartVar > (lc_mm - lsc_mm))
				{
					// Example: overlap 30, evnodor 100, lsc 200 shortens b by 15 mm. The second
					// layer gets the same cut only when it exists.
					LswVer_b -= (astartVar - (lc_mm - lsc_mm)) * evnodor_mm / lsc_mm;

					if (results.VHSCCS.nLayer == 2)
						LswVer_b2 -= (astartVar - (lc_mm - lsc_mm)) * evnodor_mm / lsc_mm;
				}
			}
			#endregion

			//Anzahl St. Oben
			List<string> Row = new List<string>() {"", "", "", "", "", ""};
			// Head-stirrup rows: the count is 1 or 2 per layer, and spacing is "-".
			Row[0] = "1. EVNODOR-" + GeneralResource.RSLayer;
			Row[1] = maxSmUnten.ToString("#");
			Row[2] = results.VSC.Dswv.ToString("#");
			Row[3] = results.VSC.LswVer_a.ToString("#");
			Row[4] = LswVer_b.ToString("#");
			Row[5] = "-";

			TableRows.Add(Row);

			if (results.VHSCCS.nLayer == 2)
			{
				List<string> Row2 = new List<string>() { "", "", "", "", "", "" };
				Row2[0] = "2. EVNODOR-" + GeneralResource.RSLayer;
				Row2[1] = maxSmUnten.ToString("#");
				Row2[2] = results.VSC.Dswv.ToString("#");
				Row2[3] = results.VSC.LswVer_a.ToString("#");
				Row2[4] = LswVer_b2.ToString("#");
				Row2[5] = "-";
				TableRows.Add(Row2);
			}

			WriteTableBlock(6, GeneralResource.RSStirrupEVNODORHead, headline, TableRows, strNote, null, strRowColor, strValueColor, false, EVNODORTabWidthBg1, null, "Right", "Right", "Left", "Center");
			TableRows.Clear();

			//**************************************
			double stRand = (position.ConstructiveSpec.SeparateCorbelStirrup) ? 2 : 1;
			// The available column height is Hc minus any cover not covered by the column
			// extensions. Example: Hc 500, CvBst 30, L1col 10, Dswh 12 gives 500 − (30 − 10 + 6) =
			// 474. A negative extension is skipped.
			double swDAbst_erf = position.Geometry.Hc[Linear.mm];
			if (position.Geometry.L1col[Linear.mm] >= 0 && position.Geometry.L1col[Linear.mm] < position.Results.VCALPAR.CvBst)
			{
				swDAbst_erf -= position.Results.VCALPAR.CvBst - position.Geometry.L1col[Linear.mm] + results.VSC.Dswh / (double)2;
			}
			if (position.Geometry.L2col[Linear.mm] >= 0 && position.Geometry.L2col[Linear.mm] < position.Results.VCALPAR.CvBst)
			{
				swDAbst_erf -= position.Results.VCALPAR.CvBst - position.Geometry.L2col[Linear.mm] + results.VSC.Dswh / (double)2;
			}

			// Example with 474: Sw 100 gives floor(5.74) = 5, and SwShear 150 gives ceil(4.16) =
			// 5.
			int number_swo_erf = (int)Math.Floor((swDAbst_erf / position.ConstructiveSpec.Sw[Linear.mm]) + 1);
			int number_swo_erf2 = (int)Math.Ceiling((swDAbst_erf / position.ConstructiveSpec.SwShear[Linear.mm]) + 1);
			int number_swu = position.Results.VSC.nSwerfH;
			// Total loop levels: the upper count plus the solver's lower count, or the shear count
			// if that is larger. Example: 5 + 3 = 8 against 5 gives 8.
			int etages = Math.Max(number_swo_erf + number_swu, number_swo_erf2);
			double s_schlaufe = 0;
			if (etages > 1)
			{
				// Loop spacing is capped at Swhor. Example: 474 / 7 ≈ 67.7, so Swhor 60 gives 60.
				// With a single level the spacing stays 0.
				s_schlaufe = Math.Min(results.VSC.Swhor, swDAbst_erf / (double)(etages - 1));
			}
			int nswverBn = results.VSC.nSwerfV;

			#region BEKASTEN
			// K1 up to 0.5 selects the horizontal-stirrup layouts. Larger K1, and every
			// non-console type, goes to the vertical-only branch below.
			if (position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console
				&& results.VSC.K1 <= 0.5)
			{
				// Corbel type "M" adds no spacing between layers.
				double bstCorbel = (position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console && position.ConstructiveSpec.CorbelType == "M") ? 0.0 : erlAbstYV;
				// Lower reserved zone: head cover plus one angle spacing, or two plus the layer
				// gap with two layers. Upper zone: cover plus the vertical stirrup.
				double unten_KAbst = cvEVNODORKopf + uwinkelAbst + swh / 2.0;
				if (position.Results.VHSCCS.nLayer == 2)
				{
					unten_KAbst = cvEVNODORKopf + 2 * uwinkelAbst + bstCorbel + swh / 2.0;
				}
				double oben_KAbst = cvBst + swv + swh / 2.0;
				// detailAbstand splits the height left over after both zones and the stirrup group
				// evenly above and below the group.
				double detailAbstand = (hc_mm - unten_KAbst - oben_KAbst - s_schlaufe*(number_swu-1)) / 2.0;
				double unten = hc_mm - unten_KAbst - detailAbstand;

				// A single-sided layout (stRand 1) prints the column-wrapping stirrup lengths.
				// Separate corbel stirrups use the corbel-only lengths in the else branch.
				if (stRand == 1)
				{
					if (lsc_mm > 0 && evnodor_mm > 0)
					{

						// Adds spacings while the levels still clear the lower zone, which places
						// the top stirrup as high as allowed. The loop does not start if the
						// spacing is below the upper cover zone.
						int pp = 1;
						while (s_schlaufe >= cvBst + swv + swh / 2.0 && hc_mm - number_swu * s_schlaufe - pp * s_schlaufe >= unten_KAbst)
						{
							pp++;
						}

						unten = number_swu * s_schlaufe + (pp-1)*s_schlaufe;

						// Walks from the highest stirrup down. Each one within evnodor of the
						// cut-out gets its own shortened row with count 1, and the first one below
						// gets a row counting all remaining stirrups, which ends the loop.
						for (int i = number_swu - 1; i >= 0; i--)
						{
							if (Math.Abs(unten-s_schlaufe*i) < evnodor_mm)
							{
								// Example: evnodor 100, level offset 40, lsc 200 gives (100 −
								// 40)·200/100 = 120 mm removed. A double corbel doubles this to
								// 240.
								double  dHcErg_corr = ((evnodor_mm - (unten-s_schlaufe*i)) * lsc_mm / evnodor_mm);
								if (position.ConstructiveSpec.IsDoubleCorbel)
								{
									dHcErg_corr *= 2;
								}
								List<string> Row21 = new List<string>() { GeneralResource.RSHorizontal, "1", results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), (results.VSC.LswHor_bcolc - dHcErg_corr).ToString("#"), (number_swu == 1) ? "-" : results.VSC.Swhor.ToString("#") };
								TableRows.Add(Row21);
							}
							else
							{
								List<string> Row21 = new List<string>() { GeneralResource.RSHorizontal, (i + 1).ToString("#"), results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bcolc.ToString("#"), (number_swu == 1) ? "-" : results.VSC.Swhor.ToString("#") };
								TableRows.Add(Row21);
								break;
							}
						}
					}
					else
					{
						List<string> Row21 = new List<string>() { GeneralResource.RSHorizontal, results.VSC.nSwerfH.ToString("F0"), results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bcolc.ToString("#"), (number_swu == 1) ? "-" : results.VSC.Swhor.ToString("#") };
						TableRows.Add(Row21);
					}

					string title = GeneralResource.RSStirrupOpt1;

					WriteTableBlock(6, title, headline, TableRows, strNote, null, strRowColor, strValueColor, false, EVNODORTabWidthBg1, null, "Right", "Right", "Left", "Center");
					TableRows.Clear();
					
				}
				else
				{
					// Same walk for the separate-stirrup layout, but each shortened row counts
					// maxSmUnten stirrups and the cut is not doubled.
					if (lsc_mm > 0 && evnodor_mm > 0)
					{
						for (int i = number_swu - 1; i >= 0; i--)
						{
							if (Math.Abs(unten-s_schlaufe*i) < evnodor_mm)
							{
								List<string> Row21 = new List<string>() { GeneralResource.RSHorizontal, maxSmUnten.ToString("#"), results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), (results.VSC.LswHor_bc - ((evnodor_mm - (unten-s_schlaufe*i)) * lsc_mm / evnodor_mm)).ToString("#"), (number_swu == 1) ? "-" : results.VSC.Swhor.ToString("#") };
								TableRows.Add(Row21);
							}
							else
							{
								List<string> Row21 = new List<string>() { GeneralResource.RSHorizontal, ((i + 1) * maxSmUnten).ToString("#"), results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bc.ToString("#"), (number_swu == 1) ? "-" : results.VSC.Swhor.ToString("#") };
								TableRows.Add(Row21);
								break;
							}
						}
					}
					else
					{
						List<string> Row21 = new List<string>() { GeneralResource.RSHorizontal, (results.VSC.nSwerfH * maxSmUnten).ToString("F0"), results.VSC.Dswh.ToString("#"), results.VSC.LswHor_a.ToString("#"), results.VSC.LswHor_bc.ToString("#"), (number_swu == 1) ? "-" : results.VSC.Swhor.ToString("#") };
						TableRows.Add(Row21);
					}

					// Vertical corbel stirrups are added only when K2 is above 0.3.
					if (results.VSC.K2 > 0.3)
					{
						if (lsc_mm > 0 && evnodor_mm > 0)
						{
							// Positions start at −Ac and step by SwVer. The absolute value gives
							// the distance from the root, and stirrups beyond Lc − Lsc lie in the
							// cut-out and are shortened in proportion.
							double astart = -ac_mm;
							double abst = results.VSC.SwVer;

							for (int i = 0; i < results.VSC.nSwerfV; i++)
							{
								if (Math.Abs(astart + abst * i) > lc_mm - lsc_mm)
								{
									double shortenedLswVer_b = results.VSC.LswVer_b - (Math.Abs(astart + abst * i) - (lc_mm - lsc_mm)) * evnodor_mm / lsc_mm;
									List<string> Row22 = new List<string>() { GeneralResource.RSVertical, maxSmUnten.ToString("#"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), shortenedLswVer_b.ToString("#"), (nswverBn == 1) ? "-" : results.VSC.SwVer.ToString("#") };
									TableRows.Add(Row22);
								}
								else
								{
									List<string> Row22 = new List<string>() { GeneralResource.RSVertical, ((results.VSC.nSwerfV -i) * maxSmUnten).ToString("#"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), (nswverBn == 1) ? "-" : results.VSC.SwVer.ToString("#") };
									TableRows.Add(Row22);
									break;
								}
							}
						}
						else
						{
							List<string> Row22 = new List<string>() { GeneralResource.RSVertical, (results.VSC.nSwerfV * maxSmUnten).ToString("F0"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), (nswverBn == 1) ? "-" : results.VSC.SwVer.ToString("#") };
							TableRows.Add(Row22);
						}
					}

					string title = GeneralResource.RSStirrupOpt2;

					WriteTableBlock(6, title, headline, TableRows, strNote, null, strRowColor, strValueColor, false, EVNODORTabWidthBg1, null, "Right", "Right", "Left", "Center");
					TableRows.Clear();
				}
			}
			#endregion
			else
			{
				// The vertical-only layout, used for K1 above 0.5 and for wall corbels. Only
				// Console applies the cut-out correction.
				if (position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console
					&& evnodor_mm > 0 && lsc_mm > 0)
				{
					double astart = -ac_mm;
					double abst = results.VSC.SwVer;

					for (int i = 0; i < results.VSC.nSwerfV; i++)
					{
						if (Math.Abs(astart + abst * i) > lc_mm - lsc_mm)
						{
							double shortenedLswVer_b = results.VSC.LswVer_b - (Math.Abs(astart + abst * i) - (lc_mm - lsc_mm)) * evnodor_mm / lsc_mm;
							List<string> Row22 = new List<string>() { GeneralResource.RSVertical, maxSmUnten.ToString("#"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), shortenedLswVer_b.ToString("#"), (nswverBn == 1) ? "-" : results.VSC.SwVer.ToString("#") };
							TableRows.Add(Row22);
						}
						else
						{
							List<string> Row22 = new List<string>() { GeneralResource.RSVertical, ((results.VSC.nSwerfV - i) * maxSmUnten).ToString("#"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), (nswverBn == 1) ? "-" : results.VSC.SwVer.ToString("#") };
							TableRows.Add(Row22);
							break;
						}
					}
				}
				else
				{
					List<string> Row22 = new List<string>() { GeneralResource.RSVertical, (results.VSC.nSwerfV * maxSmUnten).ToString("F0"), results.VSC.Dswv.ToString("#"), results.VSC.LswVer_a.ToString("#"), results.VSC.LswVer_b.ToString("#"), (nswverBn == 1) ? "-" : results.VSC.SwVer.ToString("#") };
					TableRows.Add(Row22);
				}

				// Wall corbels print the table only when vertical stirrups exist, and the title
				// takes d with no decimals.
				if (position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel || position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.WallCorbel_DPRS)
				{
					//wenn Anzahl von Vertikalstäben > 0, dann headline bzw. Tabelle anzeigen
					if (results.VSC.nSwerfV > 0)
					{
						string title = string.Format(GeneralResource.RSStirrupVBeam, position.Results.VCALPAR.d.ToString("#", CultureInfo.InvariantCulture));
						WriteTableBlock(6, title, headline, TableRows, strNote, null, strRowColor, strValueColor, false, EVNODORTabWidthBg1, null, "Right", "Right", "Left", "Center");
					}
				}
				else
				{
					WriteTableBlock(6, GeneralResource.RSStirrupVCorbel, headline, TableRows, strNote, null, strRowColor, strValueColor, false, EVNODORTabWidthBg1, null, "Right", "Right", "Left", "Center");
				}

				TableRows.Clear();
			}

			//Für Konsolen kommt dann noch die dgl. Stützenschlaufe dazu
			if (position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console)
			{
				// The column loop spacing is recomputed with no Swhor cap. Example: 474 with 8
				// levels gives 67.7, printed as "68".
				s_schlaufe = swDAbst_erf / ((double)etages - 1);
				double schlaufeH = position.Geometry.Hcol[Linear.mm] - 2 * cvBst;
				double schlaufeBc = position.Geometry.Bcol[Linear.mm] - 2 * cvBst;

				List<string> Row31 = new List<string>() { GeneralResource.RSStirrupCol1, number_swo_erf.ToString("F0"), results.VSC.Dswh.ToString("#"), schlaufeBc.ToString("#"), schlaufeH.ToString("#"), s_schlaufe.ToString("#") };
				TableRows.Add(Row31);
				List<string> Row32 = new List<string>() { GeneralResource.RSStirrupCol2, number_swu.ToString("F0"), results.VSC.Dswh.ToString("#"), schlaufeBc.ToString("#"), schlaufeH.ToString("#"), s_schlaufe.ToString("#") };
				TableRows.Add(Row32);
				// Loop levels beyond the upper and lower groups go into a third row. Example: 8
				// levels with 5 and 3 leaves 0, so the row is left out.
				int r = etages - number_swo_erf - number_swu;
				int r1 = (r > 0) ? r : 0;
				if (r1 > 0)
				{
					List<string> Row33 = new List<string> { GeneralResource.RSStirrupCol3, r1.ToString("F0"), results.VSC.Dswh.ToString("#"), schlaufeBc.ToString("#"), schlaufeH.ToString("#"), s_schlaufe.ToString("#") };
					TableRows.Add(Row33);
				}

				WriteTableBlock(6, GeneralResource.RSStirrupHColumn, headline, TableRows, strNote, null, strRowColor, strValueColor, false, EVNODORTabWidthBg1, null, "Right", "Right", "Left", "Center");
				TableRows.Clear();
			}
			#endregion
		}

		/// <summary>
		/// Erzeugt den Ergebnistext
		/// </summary>
		private string getText()
		{
			// Falls back to Position.Results when nothing is selected, as BG_Result does.
			if (results == null)
				results = Position.Results;

			// Opens the flow document in the shared sb buffer. Every return must call
			// ExitFlowDocument first, so the markup is closed.
			InitFlowDocument("Segoe UI", "", "");

			if (results == null)
			{
				ExitFlowDocument();
				return sb.ToString();
			}
			else if (Position.EVNODORAnchor == null || Position.EVNODORAnchor.MinBcDict.Count == 0)
			{
				// With no anchor, or empty concrete-class tables, only the empty document is
				// returned. The dictionary lookups in the sections below need both.
				ExitFlowDocument();
				return sb.ToString();
			}

			// The order is fixed: InputValidationText resets the message list first, then the
			// proof summary and the anchor and stirrup tables follow.
			InputValidationText();
			ResumeOfProofText(results);
			EVNODORSelectionText(results);
			ExitFlowDocument();
			return sb.ToString();
		}

		/// <summary>
		/// Wird nach der Berechnung aufgerufen
		/// </summary>
		public void OnCalculated(object sender, IResults result)
		{
			// Runs after each calculation. The solution list and selection are rebuilt only for
			// Console and the two wall-corbel types.
			EApplicationTyp applicationTyp = Position.ConstructiveSpec.ApplicationTyp;
			if (applicationTyp == EApplicationTyp.Console
				|| applicationTyp == EApplicationTyp.WallCorbel
				|| applicationTyp == EApplicationTyp.WallCorbel_DPRS)
			{
				// Copies SuitableResults, so clearing resultsliste later leaves the core's own
				// collection untouched.
				ResultsListe = new List<IResults>(((ICalculationDIBt)CalculationService.SelectedCalculationCore).SuitableResults);
				// Saved before any selection change, so turning ShowMoreSolutions off can go back
				// to the calculated optimum.
				originalRes = Position.Results;

				// If the user's earlier choice is in the new list, it is restored and the combo
				// box is shown. The ShowMoreSolutions setter then selects it again through its
				// search chain.
				IResults res = ResultsListe.FirstOrDefault(obj => obj.SolutionName == Position.UserSelection);
				if (res != null)
				{
					results = res;
					Position.Results = res;
					ShowMoreSolutions = true;
				}
				else
				{
					results = Position.Results;
					Position.UserSelection = Position.Results.SolutionName;
					// Otherwise the calculated result becomes the user choice. Setting false makes
					// the setter select originalRes.
					ShowMoreSolutions = false;
				}

				// Adds the column-size error to the result's list. InputValidationText clears that
				// list and adds it again on its next run.
				if (Position.USE_HSCBG && Position.Results.VHSCCS.EVNODORType != null && results.VHSCCS.EVNODORType != "" && results.VHSCCS.EVNODORType != "EVNODOR-H-G" && results.VHSCCS.EVNODORType != "HBS-05-SG")
					Position.Results.AddMsg(EValidationMessageType.Error, EValidationMessageID.invalid_col_size_HSCBG, GeneralResource.RSInvalidL1ColHcol);
			}

			((PositionApplyCommand)CommandProvider.cmdApply).SetSilence(true);
			// Runs the apply command on Position after switching it to silent mode.
			CommandProvider.cmdApply.Execute(Position);

			// Raises every binding that depends on the new list and selection, including the
			// report and its background color.
			firePropertyChangedEvent("SelectBoaderVis");
			firePropertyChangedEvent("IsMoreSolutionEnabled");
			firePropertyChangedEvent("SelectNameVis");
			firePropertyChangedEvent("SelectComBoVis");
			firePropertyChangedEvent("SelectedSolutionName");
			firePropertyChangedEvent("Text");
			firePropertyChangedEvent("ValidationMessages");
			firePropertyChangedEvent("BG_Result");
		}

		protected internal override void OnLoaded()
		{
			// A throwaway FrameworkElement is used only to ask whether the designer is hosting the
			// view. In design mode no services are attached.
			if (DesignerProperties.GetIsInDesignMode(new System.Windows.FrameworkElement()))
				return;

			if (ViewController != null)
			{
				ViewController.Attach(this);
			}
		}

		protected internal override void OnUnLoaded()
		{
		}

		/// <summary>
		/// Mirrors the constructor: leaves the controller and the calculation service. Nothing is
		/// detached in design mode.
		/// </summary>
		public override void Dispose()
		{
			if (DesignerProperties.GetIsInDesignMode(new System.Windows.FrameworkElement()))
				return;

			if (ViewController != null)
				ViewController.Detach(this);
			if (CalculationService != null)
				CalculationService.detach(this);
		}

		/// <summary>
		/// Reagiert auf Änderungen am Modell
		/// </summary>
		public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Property names are dotted paths, and only the first segment picks the case. Example:
			// "Geometry.ImagePath" gives "Geometry". The name must contain at least one non-dot
			// character, otherwise parts is empty and parts[0] throws IndexOutOfRangeException.
			string[] parts = e.PropertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

			switch (parts[0])
			{
				case "IModel":
					// A new model drops the old solution list and takes the model's result as the
					// selection.
					if (resultsliste != null)
						resultsliste.Clear();
					results = Position.Results;
					firePropertyChangedEvent("ResultsListe");
					firePropertyChangedEvent("SelectedResultItem");
					firePropertyChangedEvent("SelectBoaderVis");
					firePropertyChangedEvent("SelectNameVis");
					firePropertyChangedEvent("SelectComBoVis");
					firePropertyChangedEvent("SelectedSolutionName");
					firePropertyChangedEvent("Text");
					firePropertyChangedEvent("BG_Result");
					break;

				// A result change updates only the color and visibilities. The report text is not
				// raised here.
				case "Results":
					firePropertyChangedEvent("BG_Result");
					firePropertyChangedEvent("SelectBoaderVis");
					firePropertyChangedEvent("SelectNameVis");
					firePropertyChangedEvent("SelectComBoVis");
					break;

				// Any input change makes the listed solutions invalid. The three cases share one
				// handler.
				case "ConstructiveSpec":
				case "Geometry":
				case "DesignLoad":
					// Image path changes are left out, so changing the picture keeps the list and
					// selection.
					if (resultsliste != null && resultsliste.Count > 0 && e.PropertyName != "Geometry.ImagePath")
					{
						// The anchor is picked again from the thread diameter in the spec, within
						// 0.001. With no match, the current anchor is kept.
						IHSCAnchor anchor = ((ICalculationDIBt)CalculationService.SelectedCalculationCore).AvailableEVNODORAnchor
							.FirstOrDefault(obj => Math.Abs(obj.Thread - Position.ConstructiveSpec.DAnker[Linear.mm]) < TOLERANCE);
						if (anchor != null)
							Position.EVNODORAnchor = anchor;

						resultsliste.Clear();
						// Clearing the selection goes through the setter, which raises the
						// selection, name and text events.
						SelectedResultItem = null;
						firePropertyChangedEvent("SelectBoaderVis");
						firePropertyChangedEvent("SelectNameVis");
						firePropertyChangedEvent("SelectComBoVis");
					}
					firePropertyChangedEvent("SelectedSolutionName");
					firePropertyChangedEvent("Text");
					firePropertyChangedEvent("BG_Result");
					break;

				case "Name":
					// A rename clears the list only when there is no selection, or a Console
					// selection without a solution name.
					if (results == null || (results.SolutionName == "" && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.Console))
					{
						if (resultsliste != null)
							resultsliste.Clear();
					}
					firePropertyChangedEvent("SelectBoaderVis");
					firePropertyChangedEvent("SelectNameVis");
					firePropertyChangedEvent("SelectComBoVis");
					firePropertyChangedEvent("Text");
					break;
			}
		}

		#endregion
	}
}
