/*
 * Provides the ribbon's report commands, the DSTV edit command, the mapping from model change
 * notifications to view-model notifications, load-time setup and the loading of the anchor table.
 * Each report command has a can-method that checks the result set for the current application
 * type. Its execute method stores an export format in the settings and then calls showReport.
 * showReport builds XPS documents through rg, merges them for HSCB and DSTV, and reads the stored
 * format back to choose a PDF or an XPS merge. ModelPropertyChanged receives dotted model paths
 * and raises the matching view property names. On a whole-model change it re-selects the anchor
 * from availableEVNODOR, which initAvailableEVNODOR fills from embedded data.
 */
namespace EVNODOR.ViewModel
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using System.Windows;
	using System.Xml.Linq;
	using System.Linq;
	using System.IO;
	using System.Windows.Documents.Serialization;
	using System.Windows.Xps;
	using System.Windows.Xps.Packaging;
	using System.Windows.Xps.Serialization;
	using System.Globalization;
	using System.ComponentModel;
	using Telerik.Windows.Controls;
	using HDFrame;
	using HDFrame.Data;
	using HDFrame.Common;
	using HDFrame.Contact;
	using HDFrame.Measurement;
	using HDFrame.SoftReg;
	using HDFrame.Update.WpfDialog;
	using EVNODOR.Contracts;
	using EVNODOR.DataSet;
	using EVNODOR.Services;
	using Microsoft.Win32;
	using EVNODOR.Windows.Commands;
	using HDFrame.PdfViewer;
	using HDFrame.Globalization;
	using System.Printing;

	using System.Collections;
	using PdfSharp.Xps;
	using PdfSharp.Pdf;
	using System.Windows.Controls;

	public sealed partial class RibbonViewModel : ViewModelBase, IView, ICalculationCalculatedListener, ICalculationServiceListener, IServiceListener, ICalculationClearedListener, ICalculationStartedListener, IDataErrorInfo {
		#region ICommands & Methods

		/// <summary>
		/// A report may be produced only once the result set for the current application type
		/// exists, has a solution name and a CvBst whose magnitude reaches TOLERANCE. HSCB and
		/// DSTV read ResultsHSCB, HSCC reads ResultsHSCC, and every other type reads
		/// Results. A zero CvBst counts as having no results.
		/// </summary>
		private bool canPreviewReport(object parameter) {
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV) {
				IResultsHSCB hscbResults = Position.ResultsHSCB;
				// Math.Abs is taken, so a negative CvBst with a large enough magnitude still
				// enables the command. A CvBst of 0 or any value whose magnitude is under
				// TOLERANCE disables it.
				if (hscbResults == null || String.IsNullOrEmpty(hscbResults.SolutionName) || Math.Abs(hscbResults.VCALPAR.CvBst) < TOLERANCE)
					return false;
			} 
			else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC) {
				IResultsHSCC hsccResults = Position.ResultsHSCC;
				if (hsccResults == null || String.IsNullOrEmpty(hsccResults.SolutionName) || Math.Abs(hsccResults.VCALPAR.CvBst) < TOLERANCE)
					return false;
			} 
			else {
				IResults results = Position.Results;
				if (results == null || String.IsNullOrEmpty(results.SolutionName) || Math.Abs(results.VCALPAR.CvBst) < TOLERANCE)
					return false;
			}
			// Reached only when the selected result set passed the null, name and CvBst checks.
			return true;
		}

		private void PreviewReport(object parameter) {
			// The format must be stored before showReport runs, because showReport reads this
			// setting back to pick the merge path. "Preview" takes the PDF merge path.
			Setting.SetValue("Report", "ExportFormat", "Preview");
			showReport();
		} 

		/// <summary>
		/// Applies the same result-set test as canPreviewReport. The four can-methods carry
		/// identical copies, so a change to the rule has to be made in each of them.
		/// </summary>
		private bool canPDFReport(object parameter) {
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV) {
				IResultsHSCB hscbResults = Position.ResultsHSCB;
				if (hscbResults == null || String.IsNullOrEmpty(hscbResults.SolutionName) || Math.Abs(hscbResults.VCALPAR.CvBst) < TOLERANCE)
					return false;
			} 
			else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC) {
				IResultsHSCC hsccResults = Position.ResultsHSCC;
				if (hsccResults == null || String.IsNullOrEmpty(hsccResults.SolutionName) || Math.Abs(hsccResults.VCALPAR.CvBst) < TOLERANCE)
					return false;
			} 
			else {
				IResults results = Position.Results;
				if (results == null || String.IsNullOrEmpty(results.SolutionName) || Math.Abs(results.VCALPAR.CvBst) < TOLERANCE)
					return false;
			}
			return true;
		}

		private void PDFReport(object parameter) {
			// "Pdf" also selects the PDF merge path in showReport when two documents exist.
			Setting.SetValue("Report", "ExportFormat", "Pdf");
			showReport();
		} 

		/// <summary>
		/// Same test as canPreviewReport, here gating the XPS export.
		/// </summary>
		private bool canXPSReport(object parameter) {
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV) {
				IResultsHSCB hscbResults = Position.ResultsHSCB;
				if (hscbResults == null || String.IsNullOrEmpty(hscbResults.SolutionName) || Math.Abs(hscbResults.VCALPAR.CvBst) < TOLERANCE)
					return false;
			} 
			else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC) {
				IResultsHSCC hsccResults = Position.ResultsHSCC;
				if (hsccResults == null || String.IsNullOrEmpty(hsccResults.SolutionName) || Math.Abs(hsccResults.VCALPAR.CvBst) < TOLERANCE)
					return false;
			} 
			else {
				IResults results = Position.Results;
				if (results == null || String.IsNullOrEmpty(results.SolutionName) || Math.Abs(results.VCALPAR.CvBst) < TOLERANCE)
					return false;
			}
			return true;
		}

		private void XPSReport(object parameter) {
			// Any format other than Pdf or Preview, this one included, takes the XPS merge path
			// when two documents exist.
			Setting.SetValue("Report", "ExportFormat", "XPS");
			showReport();
		} 

		/// <summary>
		/// Same test as canPreviewReport, here gating printing.
		/// </summary>
		private bool canPrintReport(object parameter) {
			if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV) {
				IResultsHSCB hscbResults = Position.ResultsHSCB;
				if (hscbResults == null || String.IsNullOrEmpty(hscbResults.SolutionName) || Math.Abs(hscbResults.VCALPAR.CvBst) < TOLERANCE)
					return false;
			} 
			else if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCC) {
				IResultsHSCC hsccResults = Position.ResultsHSCC;
				if (hsccResults == null || String.IsNullOrEmpty(hsccResults.SolutionName) || Math.Abs(hsccResults.VCALPAR.CvBst) < TOLERANCE)
					return false;
			} 
			else {
				IResults results = Position.Results;
				if (results == null || String.IsNullOrEmpty(results.SolutionName) || Math.Abs(results.VCALPAR.CvBst) < TOLERANCE)
					return false;
			}
			return true;
		}

		private void PrintReport(object parameter) {
			// "Printer" also takes the XPS merge path when a drawings document is added.
			Setting.SetValue("Report", "ExportFormat", "Printer");
			showReport();
		} 
		#endregion

		#region DSTV
		/// <summary>
		/// The DSTV edit command is always enabled, whatever the application type or results.
		/// </summary>
		private bool canDSTVEdit(object parameter) {
			return true;
		}

		private void DSTVEdit(object parameter) {
			// availableDSTV is passed as the command parameter. The notification that follows
			// makes bindings re-read SelectedDstvConnect after the edit returns.
			CommandProvider.cmdEditDSTV.Execute(availableDSTV, null);
			firePropertyChangedEvent("SelectedDstvConnect");
		}


		#endregion

		#region Report

		/// <summary>
		/// This builds the main report and, for HSCB and DSTV, a second drawings document.
		/// When there are two documents it merges them into one temporary file before handing the
		/// result to rg for output.
		/// </summary>
		private void showReport() {
			// The outer try only adds the finally block, which runs whether or not the inner catch
			// handled an error.
			try{
			try
			{
				// Options are set first from the current view state: the full-report flag, page
				// numbering and the contact address.
				rg.InitOptions(bFull, PageStartNr, PageNrPrefix, PageNrSuffix, ContactItem.Address, false);
				rg.Pos2Report = Position;
				// The two lists run in parallel, with each XPS document and its local file path at
				// the same index. Both lists are handed to the PDF merge.
				List<XpsDocument> XpsDocuments = new List<XpsDocument>();
				List<String> Paths = new List<String>();

				// FrameMode is set before each Create call: 0 for the main report here, 1 for the
				// drawings below.
				rg.FrameMode = 0;
				rg.XpsReport = rg.CreateXpsReport();
				XpsDocuments.Add(rg.XpsReport);
				Paths.Add(rg.XpsReport.Uri.LocalPath);
				// Only HSCB and DSTV produce a second document. For every other type the list has
				// one entry and the merge is skipped.
				if (Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB || Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV) {
					rg.FrameMode = 1;
					rg.XpsReport = rg.CreateXpsDrawings();
					XpsDocuments.Add(rg.XpsReport);
					Paths.Add(rg.XpsReport.Uri.LocalPath);
				}
				// With a single document, rg.XpsReport still holds the main report created above
				// and is shown unmerged.
				if (XpsDocuments.Count > 1) {
					// Reads back the format stored by the command that called this method. An
					// empty default matches neither PDF name, so it goes to the XPS merge.
					String ext = Setting.GetValue<String>("Report", "ExportFormat", "");
					// GetTempPath ends with a directory separator, so plain concatenation gives a
					// full path. The same random base name is shared by the .pdf and .xps files.
					String tempName = System.IO.Path.GetTempPath() + Path.GetRandomFileName();
					if (ext == "Pdf" || ext == "Preview") {
						String tempPdf = tempName + ".pdf";
						// For PDF output, the merge takes both the documents and their file paths
						// and writes the PDF file.
						rg.MergeXpsDocumentToPdf(tempPdf, XpsDocuments, Paths);
						// ReportFileName and XpsReport are then pointed at an .xps file with the
						// same base name, opened for reading and writing.
						rg.ReportFileName = tempName + ".xps";
						rg.XpsReport = new XpsDocument(rg.ReportFileName, FileAccess.ReadWrite);
					} else {
						tempName +=".xps";
						// The merged XPS document that is returned becomes the report, and its
						// temp name becomes the report file name.
						XpsDocument Xps = rg.MergeXpsDocument(tempName, XpsDocuments);
						rg.ReportFileName = tempName;
						rg.XpsReport = Xps;
					}
				}
				// rg.Clear runs only when showReport returns without throwing. On an exception,
				// control goes straight to the message box.
				rg.showReport();
				rg.Clear();
			}
			catch (Exception)
			{
				// Any exception from building, merging or showing ends here with a fixed message,
				// and the exception itself is discarded.
				MessageBox.Show("internal error at creating report.");
			}
			} finally {
				// GC.SuppressFinalize(rg) is called after every attempt, whether it succeeded or
				// not.
				GC.SuppressFinalize(rg);
			}
		}
		#endregion

		#region IListener

		/// <summary>
		/// Translates a model change, named by a dotted path such as "Geometry.Bc", into
		/// PropertyChanged notifications for the view-model names the ribbon binds to. Paths not
		/// listed fall to default and are ignored.
		/// </summary>
		public void ModelPropertyChanged(Object sender, PropertyChangedEventArgs e) {
			switch(e.PropertyName) {
				// "IModel" signals a whole new model. The anchor is re-chosen and a long list of
				// bound properties is announced again.
				case "IModel":
					// This picks the first anchor whose Thread equals DAnker in millimetres within
					// TOLERANCE. If no anchor matches, EVNODORAnchor becomes null.
					Position.EVNODORAnchor = availableEVNODOR.FirstOrDefault(delegate(IHSCAnchor obj){ return Math.Abs(obj.Thread - Position.ConstructiveSpec.DAnker[Linear.mm]) < TOLERANCE; });
					// The anchor is assigned before any notification in this case is raised.
					firePropertyChangedEvent("Position");
					firePropertyChangedEvent("Designcode");
					firePropertyChangedEvent("PositionName");
					firePropertyChangedEvent("Count");
					firePropertyChangedEvent("Remark");
					firePropertyChangedEvent("SelectedFlagIndex");


					firePropertyChangedEvent("HCol");
					firePropertyChangedEvent("BCol");
					firePropertyChangedEvent("L1Col");
					firePropertyChangedEvent("L2Col");

					firePropertyChangedEvent("ColReCount1");
					firePropertyChangedEvent("ColReCount2");
					firePropertyChangedEvent("ColReDs");
					firePropertyChangedEvent("Selected_ColReDs");
					firePropertyChangedEvent("Selected_Dsw");
					firePropertyChangedEvent("SwCol");
					firePropertyChangedEvent("Selected_SwShear");

					firePropertyChangedEvent("BC");
					firePropertyChangedEvent("HC");
					firePropertyChangedEvent("LC");
					firePropertyChangedEvent("EVNODOR");
					firePropertyChangedEvent("LSC");
					firePropertyChangedEvent("TC");
					firePropertyChangedEvent("AL");
					firePropertyChangedEvent("BL");
					firePropertyChangedEvent("DL");
					firePropertyChangedEvent("AC");
					firePropertyChangedEvent("Tj");
					firePropertyChangedEvent("Rj");
					firePropertyChangedEvent("Uj");
					firePropertyChangedEvent("A");
					firePropertyChangedEvent("AL2");

					firePropertyChangedEvent("ConcreteName");
					firePropertyChangedEvent("Cover");
					firePropertyChangedEvent("IsReducedCdev");
					firePropertyChangedEvent("IsSeparateStirrup");
					firePropertyChangedEvent("Expositionsklasse");
					firePropertyChangedEvent("IsCoverEnabled");
					firePropertyChangedEvent("SelectedBondcondition");
					firePropertyChangedEvent("SelectedBst");
					firePropertyChangedEvent("IsBstEnabled");
					firePropertyChangedEvent("CPList");
					firePropertyChangedEvent("Selected_CPSleeve");
					firePropertyChangedEvent("HucScrewClassList");
					firePropertyChangedEvent("Selected_ScrewClass");
					firePropertyChangedEvent("FU");
					firePropertyChangedEvent("Selected_MaxAc");
					firePropertyChangedEvent("CheckMaxHoleDist");

					firePropertyChangedEvent("CorbelTypeList");
					firePropertyChangedEvent("Selected_CorbelType");
					firePropertyChangedEvent("IsDoubleCorbel");
					firePropertyChangedEvent("DoubleCorbelYesNoLabel");
					firePropertyChangedEvent("Selected_Wk");
					firePropertyChangedEvent("Selected_Da");
					firePropertyChangedEvent("Selected_Layer");
					firePropertyChangedEvent("IsVerticalHeader");
					firePropertyChangedEvent("EVNODORCount");

					firePropertyChangedEvent("IsFormworkAccessoriesEnabled");
					firePropertyChangedEvent("SelectedFormworkAccessories");
					firePropertyChangedEvent("IsKeyedJoint");

					firePropertyChangedEvent("SelectedApplicationTyp");
					firePropertyChangedEvent("SelectedDSTVTyp");
					firePropertyChangedEvent("IsTabCorbelVisible");
					firePropertyChangedEvent("IsTabColumnVisible");
					firePropertyChangedEvent("IsTabBeamVisible");
					firePropertyChangedEvent("IsFrameCorner");
					firePropertyChangedEvent("IsBeamOrSlap");

					firePropertyChangedEvent("UseElastomerlager");

					firePropertyChangedEvent("IsEVNODORConutVisible");
					firePropertyChangedEvent("IsEVNODORGroupVis");
					firePropertyChangedEvent("IsHSCBGroupVis");
					firePropertyChangedEvent("IsHSCCGroupVis");
					firePropertyChangedEvent("IsDSTVGroupVis");

					firePropertyChangedEvent("IsBiegesteife");
					firePropertyChangedEvent("IsGrpFacePVisible");
					firePropertyChangedEvent("IsGrpPosPVisible");
					firePropertyChangedEvent("IsCorbelLoadVisible");
					firePropertyChangedEvent("IsL2ColEnabled");
					firePropertyChangedEvent("IsFrictionInclude");
					firePropertyChangedEvent("IsFpMittig");
					firePropertyChangedEvent("IsHUC");
					firePropertyChangedEvent("FrictionYesNoLabel");

					firePropertyChangedEvent("BP");
					firePropertyChangedEvent("HP");
					firePropertyChangedEvent("TP");
					firePropertyChangedEvent("E1");
					firePropertyChangedEvent("E2");
					firePropertyChangedEvent("DeltaT");

					//DSTV
					firePropertyChangedEvent("DSTVRow");
					firePropertyChangedEvent("DSTVCol");
					firePropertyChangedEvent("ScrewW");
					firePropertyChangedEvent("DSTVScrewM");
					firePropertyChangedEvent("DSTVScrewClass");
					firePropertyChangedEvent("DSTVEditImage");
					firePropertyChangedEvent("DSTVEditEnabled");
					firePropertyChangedEvent("SelectedProfilReihe");
					firePropertyChangedEvent("SelectedProfilHeight");
					firePropertyChangedEvent("SelectedDstvConnect");
					
					firePropertyChangedEvent("FGK");
					firePropertyChangedEvent("FQK");
					firePropertyChangedEvent("HGK");
					firePropertyChangedEvent("HQK");
					firePropertyChangedEvent("FED");
					firePropertyChangedEvent("HED");
					firePropertyChangedEvent("MED");
					firePropertyChangedEvent("IsHedGT02Fed");

					firePropertyChangedEvent("FEDmax");
					firePropertyChangedEvent("HEDmax");
					firePropertyChangedEvent("FEDmin");
					firePropertyChangedEvent("HEDmin");
					firePropertyChangedEvent("NED");
					firePropertyChangedEvent("VED");
					firePropertyChangedEvent("PD");
				
					firePropertyChangedEvent("IsFullReport");
					firePropertyChangedEvent("IsShortReport");
					firePropertyChangedEvent("PageStartNr");
					firePropertyChangedEvent("PageNrPrefix");
					firePropertyChangedEvent("PageNrSuffix");
					
					firePropertyChangedEvent("EVNODORGroupVis");
					firePropertyChangedEvent("BeamSlabHeader");
					break;
				// A change to either Bcol or Bc can force separate corbel stirrups.
				case "Geometry.Bcol":
					firePropertyChangedEvent("BCol");
					// Example: Bc 300 mm and Bcol 350 mm differ by 50 mm, which is above
					// TOLERANCE, so SeparateCorbelStirrup is set true. Nothing here sets it back
					// to false when the widths match again.
					if (Math.Abs(Position.Geometry.Bc[Linear.mm] - Position.Geometry.Bcol[Linear.mm]) > TOLERANCE)
						Position.ConstructiveSpec.SeparateCorbelStirrup = true;
					// Both flags are raised whether or not the stirrup value changed.
					firePropertyChangedEvent("IsSeparateStirrup");
					firePropertyChangedEvent("IsSeparateStirrupEnabled");
					break;
				case "Geometry.Hcol":
					firePropertyChangedEvent("HCol");
					break;
				case "Geometry.L1col":
					firePropertyChangedEvent("L1Col");
					break;
				case "Geometry.L2col":
					firePropertyChangedEvent("L2Col");
					break;
				case "Geometry.Bc":
					firePropertyChangedEvent("BC");
					if (Math.Abs(Position.Geometry.Bc[Linear.mm] - Position.Geometry.Bcol[Linear.mm]) > TOLERANCE) 
						Position.ConstructiveSpec.SeparateCorbelStirrup = true;
					firePropertyChangedEvent("IsSeparateStirrup");
					firePropertyChangedEvent("IsSeparateStirrupEnabled");
					// BC/HC decides between the two types. BC 1000 with HC 200 gives 5.0, so
					// hscb_b switches to hscs_s. HC 400 gives 2.5, which switches back. Any other
					// application type is left alone.
					if (BC/HC >= 4.0 && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.hscb_b) {
						Position.ConstructiveSpec.ApplicationTyp = EApplicationTyp.hscs_s;
						firePropertyChangedEvent("SelectedApplicationTyp");
						firePropertyChangedEvent("BeamSlabHeader");
					} else if (BC/HC < 4.0 && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.hscs_s) {
						Position.ConstructiveSpec.ApplicationTyp = EApplicationTyp.hscb_b;
						firePropertyChangedEvent("SelectedApplicationTyp");
						firePropertyChangedEvent("BeamSlabHeader");
					}
					break;
				case "Geometry.Hc":
					firePropertyChangedEvent("HC");
					// Same ratio rule as for Geometry.Bc, since a change on either side can cross
					// the 4.0 boundary.
					if (BC/HC >= 4.0 && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.hscb_b){
						Position.ConstructiveSpec.ApplicationTyp = EApplicationTyp.hscs_s;
						firePropertyChangedEvent("SelectedApplicationTyp");
						firePropertyChangedEvent("BeamSlabHeader");
					}else if (BC/HC < 4.0 && Position.ConstructiveSpec.ApplicationTyp == EApplicationTyp.hscs_s){
						Position.ConstructiveSpec.ApplicationTyp = EApplicationTyp.hscb_b;
						firePropertyChangedEvent("SelectedApplicationTyp");
						firePropertyChangedEvent("BeamSlabHeader");
					}

					break;
				case "Geometry.BP":
					firePropertyChangedEvent("BP");
					break;
				case "Geometry.HP":
					firePropertyChangedEvent("HP");
					break;
				case "Geometry.Lc":
					firePropertyChangedEvent("LC");
					break;
				case "Geometry.Evnodor":
					firePropertyChangedEvent("EVNODOR");
					break;
				case "Geometry.Lsc":
					firePropertyChangedEvent("LSC");
					break;
				case "Geometry.Ac":
					firePropertyChangedEvent("AC");
					break;
				case "Geometry.A_L":
					firePropertyChangedEvent("AL");
					break;
				case "Geometry.B_L":
					firePropertyChangedEvent("BL");
					break;
				case "Geometry.D_L":
					firePropertyChangedEvent("DL");
					break;
				case "Geometry.A":
					firePropertyChangedEvent("A");
					break;
				case "Geometry.A_L2":
					firePropertyChangedEvent("AL2");
					break;
				// R1 raises the view name RC.
				case "HUC.R1":
					firePropertyChangedEvent("RC");
					break;
				case "HUC.IsFPMittig":
					firePropertyChangedEvent("IsFpMittig");
					break;
				case "HUC.FrictionInclude":
					firePropertyChangedEvent("IsFrictionInclude");
					break;
				case "DesignLoad.Pd":
					firePropertyChangedEvent("PD");
					break;
				// Any of these three inputs refreshes only FED. FGK and FQK themselves are not
				// raised here.
				case "DesignLoad.FGk":
				case "DesignLoad.FQk":
				case "DesignLoad.Fed":
					firePropertyChangedEvent("FED");
					break;
				// Any of these three inputs refreshes only HED. HGK and HQK are not raised here.
				case "DesignLoad.HGk":
				case "DesignLoad.HQk":
				case "DesignLoad.Hed":
					firePropertyChangedEvent("HED");
					break;
				case "DesignLoad.Ned":
					firePropertyChangedEvent("NED");
					break;
				case "DesignLoad.Ved":
					firePropertyChangedEvent("VED");
					break;
				case "DesignLoad.Med":
					firePropertyChangedEvent("MED");
					break;
#region [ ConstructiveSpec ]
				case "ConstructiveSpec.ApplicationTyp":
					firePropertyChangedEvent("SelectedApplicationTyp");
					break;
				// A DAnker change only refreshes Selected_Da. In this method, EVNODORAnchor is
				// re-chosen only in the IModel case.
				case "ConstructiveSpec.DAnker":
					firePropertyChangedEvent("Selected_Da");
					break;
				case "ConstructiveSpec.EVNODORLayer":
					firePropertyChangedEvent("Selected_Layer");
					break;
				case "ConstructiveSpec.Head":
					firePropertyChangedEvent("IsVerticalHeader");
					break;
#endregion
				case "Common.DesignCode":
					firePropertyChangedEvent("Flag_ImageSource");
					break;
				// A change to Results alone raises nothing.
				case "Results":
					break;
				// Only the solution name of Results refreshes EVNODORGroupVis. The HSCB and HSCC
				// sets have no such case.
				case "Results.SolutionName":
					
					firePropertyChangedEvent("EVNODORGroupVis");
					break;
				// Clearing any of the three result sets, or changing its message list,
				// re-evaluates CalcEnabled.
				case "Results.Cleared":
				case "ResultsHSCB.Cleared":
				case "ResultsHSCC.Cleared":
					firePropertyChangedEvent("CalcEnabled");
					break;
				case "Results.MessageList":
				case "ResultsHSCB.MessageList":
				case "ResultsHSCC.MessageList":
					firePropertyChangedEvent("CalcEnabled");
					break;
				default:
					break;		
			}		
	    }

		#endregion

		/// <summary>
		/// When called in design mode it returns before touching the controller, the culture,
		/// services or the update check.
		/// </summary>
		protected internal override void OnLoaded() {
			// A fresh FrameworkElement is created only to query design mode.
			if(DesignerProperties.GetIsInDesignMode(new FrameworkElement()))
				return;
			// Without a controller the attach step is skipped and the rest still runs.
			if(ViewController != null)
				ViewController.Attach(this);
			CultureInfo culInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
			int ind = 0;
			// Maps the thread culture to a flag index: de-DE 0, en-GB 1, fr-FR 2, nl-NL 3. Any
			// other culture, for example en-US, falls back to 0 like de-DE.
			switch (culInfo.Name)
			{
				case "de-DE":
					ind=0;
					break;
				case "en-GB":
					ind=1;
					break;
				case "fr-FR":
					ind=2;
					break;
				case "nl-NL":
					ind=3;
					break;
				default:
					ind=0;
					break;
			}
			// The index is assigned only when it differs, so an equal index does not run the
			// setter.
			if(ind != SelectedFlagIndex)
				SelectedFlagIndex = ind;
			Selected_Da = 3;

			// The address is passed only when an IMergedReportService is registered.
			if (getService<IMergedReportService>() != null)
				getService<IMergedReportService>().Address = ContactItem.Address;

			
			// bUpdateOnStart gates the background update check.
			if (bUpdateOnStart)
			{
				BackgroundUpdateCheck umc = new BackgroundUpdateCheck();
				// The waiting indicator is shown before Start and hidden by the completion
				// handler, so it stays visible until the search reports completion.
				WaitingUpdateVisibility = System.Windows.Visibility.Visible;
				umc.UpdateSearchCompleted += delegate(Object updateSender, EventArgs e){ this.WaitingUpdateVisibility = System.Windows.Visibility.Hidden; };
				umc.Start("EVNODOR");
			}
		}

        public override void Dispose() {
		}

		/// <summary>
		/// This loads the anchor table from the embedded EVNODOR.dat resource into availableEVNODOR. The
		/// thread culture is en-GB while parsing and is set back after the last anchor is added.
		/// Any exception is swallowed, leaving the anchors added up to that point.
		/// </summary>
		private void initAvailableEVNODOR() {
			// The current culture is saved before the switch so it can be restored after the loop.
			try{
				CultureInfo culInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
				System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
				// Clearing first means a repeated load replaces the list instead of appending to
				// it.
				availableEVNODOR.Clear();
				Stream stream = global::EVNODOR.DataSet.DataSet.GetStream("EVNODOR.dat");
				XElement xml = XElement.Load(stream);
				// Only direct EVNODORAnchor children of the root are read, in document order, so
				// availableEVNODOR keeps the file's order. Order matters because
				// ModelPropertyChanged takes the first anchor whose thread matches.
				IEnumerable<XElement> anchors = from el in xml.Elements("EVNODORAnchor") select el;
				foreach (XElement anchor in anchors) {
					// Each anchor object is created by the registered factory service.
					IHSCAnchor evnodorAnchor = ApplicationServices.getService<IFactoryService>().createEVNODORAnchor();
					// Each of these child elements must exist and carry a value attribute. A
					// missing one throws, which ends the load at the catch with only the anchors
					// added so far.
					evnodorAnchor.Thread = (Double) anchor.Element("Thread").Attribute("value");
					evnodorAnchor.Akn = (Double) anchor.Element("Akn").Attribute("value");
					evnodorAnchor.A_EVNODOR = (Double) anchor.Element("A_EVNODOR").Attribute("value");
					evnodorAnchor.C_EVNODOR = (Double) anchor.Element("C_EVNODOR").Attribute("value");
					evnodorAnchor.E_EVNODOR = (Double) anchor.Element("E_EVNODOR").Attribute("value");
					evnodorAnchor.F_EVNODOR = (Double) anchor.Element("F_EVNODOR").Attribute("value");
					evnodorAnchor.G_EVNODOR = (Double) anchor.Element("G_EVNODOR").Attribute("value");
					evnodorAnchor.H_EVNODOR = (Double) anchor.Element("H_EVNODOR").Attribute("value");
					evnodorAnchor.Dswv = (Double) anchor.Element("Dswv").Attribute("value");
					evnodorAnchor.Dswcol = (Double) anchor.Element("Dswcol").Attribute("value");
					evnodorAnchor.L3 = (Double) anchor.Element("L3").Attribute("value");
					evnodorAnchor.HzubK = (Double) anchor.Element("HzubK").Attribute("value");
					evnodorAnchor.HzubM = (Double) anchor.Element("HzubM").Attribute("value");
					evnodorAnchor.HzubN = (Double) anchor.Element("HzubN").Attribute("value");
					evnodorAnchor.DsLcol = (Double) anchor.Element("DsLcol").Attribute("value");
					evnodorAnchor.Tm = (Double) anchor.Element("Tm").Attribute("value");
					evnodorAnchor.Lm = (Double) anchor.Element("Lm").Attribute("value");
					// The minimum tables are optional. An absent block leaves that dictionary as
					// the factory created it.
					XElement Bcmin = anchor.Element("Bcmin");
					if (Bcmin != null) {
						foreach (XElement e in Bcmin.Elements()) {
							// XML element names cannot contain '/', so keys are stored with '-'
							// replaced; an element named A-B becomes the key A/B.
							evnodorAnchor.MinBcDict.Add(e.Name.ToString().Replace('-', '/'), (Double) e.Attribute("value"));
						}
					}
					XElement Lcmin = anchor.Element("Lcmin");
					if (Lcmin != null) {
						foreach (XElement e in Lcmin.Elements()) {
							evnodorAnchor.MinLcDict.Add(e.Name.ToString().Replace('-', '/'), (Double) e.Attribute("value"));
						}
					}

					// The column minimum tables follow the same optional-block and key rule.
					XElement Bcolmin = anchor.Element("Bcolmin");
					if (Bcolmin != null) {
						foreach (XElement e in Bcolmin.Elements()) {
							evnodorAnchor.MinBcolDict.Add(e.Name.ToString().Replace('-', '/'), (Double) e.Attribute("value"));
						}
					}
					XElement Hcolmin = anchor.Element("Hcolmin");
					if (Hcolmin != null) {
						foreach (XElement e in Hcolmin.Elements()) {
							evnodorAnchor.MinHcolDict.Add(e.Name.ToString().Replace('-', '/'), (Double) e.Attribute("value"));
						}
					}

					// The beam minimum tables follow the same optional-block and key rule.
					XElement Bcbeammin = anchor.Element("Bcbeammin");
					if (Bcbeammin != null) {
						foreach (XElement e in Bcbeammin.Elements()) {
							evnodorAnchor.MinBcbeamDict.Add(e.Name.ToString().Replace('-', '/'), (Double) e.Attribute("value"));
						}
					}
					XElement Hcbeammin = anchor.Element("Hcbeammin");
					if (Hcbeammin != null) {
						foreach (XElement e in Hcbeammin.Elements()) {
							evnodorAnchor.MinHcbeamDict.Add(e.Name.ToString().Replace('-', '/'), (Double) e.Attribute("value"));
						}
					}
					// The anchor is added only after all its fields and tables are filled, so a
					// failure partway through an anchor leaves that anchor out.
					availableEVNODOR.Add(evnodorAnchor);
				}
				System.Threading.Thread.CurrentThread.CurrentCulture = culInfo;
			}catch(Exception){ }
		}
	}
}
