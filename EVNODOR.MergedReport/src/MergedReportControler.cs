/*
 * Builds one combined report from a list of positions, either on a BackgroundWorker through start
 * or synchronously through CreateMergedReport. For each position, iterate makes it the view
 * controller's model and renders its 3D image through GraphicImagen. It then asks the
 * ReportGenerator for an overview XPS, plus a drawings XPS for HSCB and DSTV types, and keeps each
 * open document and its file name in two parallel lists. MergePosReports joins those documents
 * into one XPS or PDF in the temp folder, hands it to the ReportGenerator and deletes the
 * per-position files. Progress climbs to about 90 during iteration, may rise during merging and is
 * set to 100 at the end, all through one shared event-args object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Windows.Xps.Packaging;
using System.ComponentModel;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Xps;
using System.Printing;
using System.Windows.Threading;
using EVNODOR.Contracts;


namespace EVNODOR.MergedReport
{
    public class MergedReportControler : IDisposable
    {
        #region Events
        /// <summary>
        /// Raised after each position and while merging; when the job runs through start, the
        /// per-position events come from the worker thread, so UI subscribers must marshal to their
        /// dispatcher.
        /// </summary>
        public event EventHandler<MergedReportProgressEventArgs> ProgressChanged;
        public event EventHandler<MergedReportProgressEventArgs> ProgressEnd;
        public event EventHandler<MergedReportProgressEventArgs> ProgressStart;

        protected virtual void OnProgressChanged(MergedReportProgressEventArgs e)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            EventHandler<MergedReportProgressEventArgs> handler = this.ProgressChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }
        protected virtual void OnProgressEnd(MergedReportProgressEventArgs e)
        {
            EventHandler<MergedReportProgressEventArgs> handler = this.ProgressEnd;

            if (handler != null)
            {
                handler(this, e);
            }
        }
        protected virtual void OnProgressStart(MergedReportProgressEventArgs e)
        {
            EventHandler<MergedReportProgressEventArgs> handler = this.ProgressStart;

            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region fields
        private BackgroundWorker m_backgroundWorker = new BackgroundWorker();
        private EVNODOR.ViewModel.ReportGenerator rg = new EVNODOR.ViewModel.ReportGenerator();
        /// <summary>
        /// Open XPS documents of every position report in creation order; tempnamelist holds the
        /// file behind each at the same index, and MergeXpsDocumentToPdf relies on that pairing.
        /// </summary>
        private List<XpsDocument> posDocuments = new List<XpsDocument>();
        private List<string> tempnamelist = new List<string>();
        /// <summary>
        /// One renderer reused for every position; iterate sets its position before each render.
        /// </summary>
        private GraphicImagen gi = new GraphicImagen();
        /// <summary>
        /// A single instance is reused for every event, so handlers see values changed in place and
        /// should copy what they need rather than keep the object.
        /// </summary>
        private MergedReportProgressEventArgs args = new MergedReportProgressEventArgs();
        #endregion

        #region Constructors
        public MergedReportControler()
        {
            // Cancellation must be enabled because start and Dispose call CancelAsync on this
            // worker.
            m_backgroundWorker.WorkerSupportsCancellation = true;
            m_backgroundWorker.WorkerReportsProgress = true;

            m_backgroundWorker.DoWork += new DoWorkEventHandler(OnDoWork);

            m_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnRunWorkerCompleted);
        }

        public MergedReportControler (IApplicationService runtime, IList<IPosition> positions) : this()
        {
            Runtime = runtime;
            Positions = positions;
            // Defaults: full report, numbering from page 1, empty prefix, suffix and address,
            // watermark flag false.
            rg.InitOptions(true, 1, "", "", "", false);
        }

        public MergedReportControler ( IApplicationService runtime, IList<IPosition> positions, bool full, int startPageNr = 1, string prefix = "", string suffix = "", string address = "", bool bNoWatermaker = false) : this()
        {
            Runtime = runtime;
            Positions = positions;
            rg.InitOptions(full, startPageNr, prefix, suffix, address, bNoWatermaker);
        }
        #endregion

        #region properties

        private IApplicationService Runtime { get; set; }
        private IList<IPosition> Positions { get; set; }

        #endregion

        #region IDispose Members
        public void Dispose()
        {
            // CancelAsync only sets CancellationPending, which iterate checks before each
            // position, so the worker stops after its current position. IsBusy turns false only
            // once the completion callback has run on the starting thread, so DoEvents must pump
            // the dispatcher here or the loop would not end on the UI thread.
            while (this.m_backgroundWorker.IsBusy)
            {
                this.m_backgroundWorker.CancelAsync();
                DoEvents();
            }

            Positions = null;
            // Runtime is handed in by the caller but disposed here, so the controller ends that
            // service's life.
            Runtime.Dispose();
            Runtime = null;
        }
        #endregion

        #region methods

        /// <summary>
        /// Invoke with an empty delegate at Background priority blocks until the dispatcher has
        /// processed all pending work of higher priority, such as input and rendering, so the
        /// window can repaint during long work. Without an Application it does nothing.
        /// </summary>
        public static void DoEvents ( )
        {
            if (Application.Current != null)
                Application.Current.Dispatcher?.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
        }

        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread. start passes this controller as the argument, so
            // controler is this same instance; GraphicImagen sends its rendering back to the
            // thread that created the controller.
            args.ProgressValue = 0;
            args.PosNr = "";
            OnProgressStart(args);

            MergedReportControler controler = e.Argument as MergedReportControler;

            if (controler != null)
            {
                controler.iterate();
            }

            // Copying CancellationPending into e.Cancel makes RunWorkerCompleted see Cancelled and
            // skip the merge when iterate stopped early.
            e.Cancel = this.m_backgroundWorker.CancellationPending;
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On cancel or error the partial documents are closed and both lists emptied so a
            // later run starts clean; listeners still get a final ProgressEnd with 100.
            if (e.Cancelled || e.Error != null)
            {
                foreach (XpsDocument openDoc in posDocuments)
                {
                    openDoc.Close();
                }
                posDocuments.Clear();
                tempnamelist.Clear();
                args.ProgressValue = 100;
                args.PosNr = "";
                OnProgressEnd(args);
                Application.Current.MainWindow.Cursor = Cursors.Arrow;
                if (e.Error != null)
                    HDFrame.Log.LogWriter.Write(HDFrame.Log.ELogType.Log, e.Error);
                return;
            }

            // Success path: merge, report 100, then let the ReportGenerator show the merged file
            // and clear its state.
            MergePosReports();
            args.ProgressValue = 100;
            args.PosNr = "";
            OnProgressEnd(args);
            Application.Current.MainWindow.Cursor = Cursors.Arrow;
            rg.showReport();
            rg.Clear();
        }

        /// <summary>
        /// A running job is cancelled and waited out first, because both runs would share
        /// posDocuments, tempnamelist and args. Passing this as the argument is what OnDoWork
        /// unpacks.
        /// </summary>
        public void start ( )
        {
            while (this.m_backgroundWorker.IsBusy)
            {
                this.m_backgroundWorker.CancelAsync();
                DoEvents();
            }

            this.m_backgroundWorker.RunWorkerAsync(this);
        }

        /// <summary>
        /// Synchronous variant on the calling thread. Positions[0] throws on an empty list, and
        /// since the worker is not running, CancellationPending stays false and the loop cannot be
        /// cancelled.
        /// </summary>
        public void CreateMergedReport()
        {
           
            args.ProgressValue = 0;
            args.PosNr = Positions[0].Name;
            OnProgressStart(args);

            iterate();
            MergePosReports();
            
            args.ProgressValue = 100;
            args.PosNr = "";
            OnProgressEnd(args);
            Application.Current.MainWindow.Cursor = Cursors.Arrow;
            rg.showReport();
            rg.Clear();
        }

        public void iterate()
        {
            IViewController viewController = Runtime.GetService<IViewController>();
            ICalculationService calculationService = this.Runtime.GetService<ICalculationService>();
            viewController.Enabled = true;

            // Each position adds an equal share of about 90 points: for 7 positions, ceil(90/7) =
            // 13 each, giving 91 after the loop. An empty list gives Ceiling of infinity, and
            // Convert.ToInt32 throws OverflowException.
            int percentPerPos = Convert.ToInt32(Math.Ceiling(90d / Positions.Count));

            foreach (IPosition pos in Positions)
            {
                if (this.m_backgroundWorker.CancellationPending)
                    return;

                args.PosNr = pos.Name;
                
                viewController.Model = pos;
                // The image is rendered before the report is created; both steps work on the same
                // position.
                gi.Pos2draw = pos;
                gi.CreateGraphicImageInBackground();
                rg.Pos2Report = pos;
                
                rg.FrameMode = 0; // Übersicht

                XpsDocument doc = rg.CreateXpsReportBackground();
                if (doc != null)
                {
                    // Numbering continues across documents: with PageStartNr 1 and a 3-page
                    // report, the next document starts at page 4.
                    rg.PageStartNr = rg.PageStartNr + rg.PageCount;

                    posDocuments.Add(doc);
                    // ReportFileName is read right after creation, before the next create call;
                    // document and name are appended together to keep both lists aligned by index.
                    tempnamelist.Add(rg.ReportFileName);
                }

                // Only HSCB and DSTV positions get an extra drawings document, built with frame
                // mode 1 instead of 0.
                if (pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.HSCB || pos.ConstructiveSpec.ApplicationTyp == EApplicationTyp.DSTV)
                {
                    rg.FrameMode = 1; // Zeichnung

                    XpsDocument doc2 = rg.CreateXpsDrawingsBackground();
                    if (doc2 != null)
                    {
                        rg.PageStartNr = rg.PageStartNr + rg.PageCount;

                        posDocuments.Add(doc2);
                        tempnamelist.Add(rg.ReportFileName);
                    }
                }

                args.ProgressValue += percentPerPos;
                OnProgressChanged(args);
                DoEvents();
            }
        }

        /// <summary>
        /// Any file at newFile is replaced. The document references of every source are copied into
        /// one new FixedDocumentSequence, which is written once at the end; the returned document
        /// stays open and belongs to the caller.
        /// </summary>
        public XpsDocument MergeXpsDocument(string newFile, List<XpsDocument> sourceDocuments)
        {
            if (System.IO.File.Exists(newFile))
            {
                System.IO.File.Delete(newFile);
            }

            XpsDocument firstXpsDoc = new XpsDocument(newFile, FileAccess.ReadWrite);
            XpsDocumentWriter xpsdw = XpsDocument.CreateXpsDocumentWriter(firstXpsDoc);
            FixedDocumentSequence fixedDocSeq = new FixedDocumentSequence();

            double z = (10.0 / sourceDocuments.Count);

            foreach (XpsDocument xpsDocument in sourceDocuments)
            {
                // The using block disposes each source, so the documents in sourceDocuments must
                // not be used after this call.
                using (XpsDocument doc = xpsDocument)
                {
                    FixedDocumentSequence fixedDocSeqTmp = doc.GetFixedDocumentSequence();

                    foreach (DocumentReference documentReference in fixedDocSeqTmp.References)
                    {
                        DocumentReference docReference_Temp = new DocumentReference();
                        docReference_Temp.Source = documentReference.Source;
                        ((IUriContext)docReference_Temp).BaseUri = ((IUriContext)documentReference).BaseUri;

                        #region Load Fixed Document Completely into memory
                        // GetDocument(true) forces a fresh load, and SetDocument keeps that loaded
                        // copy on the reference; this matters because the source package is closed
                        // below, before the writer serializes the sequence.
                        FixedDocument fixedDoc = docReference_Temp.GetDocument(true);
                        docReference_Temp.SetDocument(fixedDoc);
                        #endregion

                        fixedDocSeq.References.Add(docReference_Temp);
                    }

                    doc.Close();

                    z = z + z;
                    if (z >= 1)
                    {
                        this.args.ProgressValue += 1;
                        OnProgressChanged(args);
                        DoEvents();
                    }
                }
            }
            xpsdw.Write(fixedDocSeq);

            return firstXpsDoc;
        }

        /// <summary>
        /// Relies on sourceDocuments[i] and tempnamelist[i] naming the same document; a
        /// tempnamelist shorter than sourceDocuments throws ArgumentOutOfRangeException.
        /// </summary>
        public void MergeXpsDocumentToPdf(string newFile, List<XpsDocument> sourceDocuments, List<string> tempnamelist)
        {
            if (System.IO.File.Exists(newFile))
            {
                System.IO.File.Delete(newFile);
            }

            PdfDocument outputDocument = new PdfDocument();

            double z = (10.0 / tempnamelist.Count);
          
            int i = 0;
            while (i < sourceDocuments.Count)
            {
                try
                {
                    // The XPS package is closed first so the converter can read its file on disk.
                    sourceDocuments[i].Close();

                    string pdf = tempnamelist[i];
                    // Replaces the last three characters with pdf, so report.xps becomes
                    // report.pdf in the same folder.
                    pdf = pdf.Substring(0, pdf.Length - 3);
                    pdf += "pdf";

                    XpsConverter.Convert(tempnamelist[i], pdf, 0);

                    // Open the converted document
                    PdfDocument newDocument = PdfReader.Open(pdf, PdfDocumentOpenMode.Import);
                    // Iterate pages
                    int count = newDocument.PageCount;
                    // Pages are imported one by one into the single output document, keeping their
                    // order within and across positions.
                    for (int idx = 0; idx < count; idx++)
                    {
                        // Get the page from the external document...
                        PdfPage page = newDocument.Pages[idx];
                        // ...and add it to the output document.
                        outputDocument.AddPage(page);
                    }
                }
                catch (Exception)
                {
                    throw;
                }

                i++;

            }

            // Save the document...
            outputDocument.Save(newFile);
        }


        /// <summary>
        /// The output type follows the ExportFormat setting that MergedReportWindow writes: Pdf and
        /// Preview produce a PDF, and any other value, including XPS and the empty default,
        /// produces a merged XPS. Both use a random name in the temp folder.
        /// </summary>
        private void MergePosReports()
        {
            try
            {
                string outputFileName = Path.GetTempPath() + Path.GetRandomFileName() ;

                string type = HDFrame.Setting.GetValue<string>("Report", "ExportFormat", "");

                if (type == "Pdf" || type == "Preview")
                {
                    string outFileName = outputFileName + ".pdf";

                    MergeXpsDocumentToPdf(outFileName, posDocuments, tempnamelist);
                    // The report generator is then given an XPS package at the same base name with
                    // .xps, opened read-write, while the PDF stays at the .pdf name.
                    this.rg.ReportFileName = outputFileName + ".xps";
                    this.rg.XpsReport = new XpsDocument(this.rg.ReportFileName, FileAccess.ReadWrite);
                }
                else
                {
                    outputFileName = outputFileName + ".xps";

                    // The merged document is left open and handed to the report generator, which
                    // holds it from here.
                    XpsDocument doc = MergeXpsDocument(outputFileName, posDocuments);
                    this.rg.ReportFileName = outputFileName;
                    this.rg.XpsReport = doc;
                }

                //Delete the temporary xps
                try
                {
                    // Deletes each per-position XPS and, for PDF output, its converted PDF;
                    // exceptions are swallowed so a failed delete does not end MergePosReports
                    // with an error.
                    foreach (string tempFile in tempnamelist)
                    {
                        if (System.IO.File.Exists(tempFile))
                        {
                            System.IO.File.Delete(tempFile);
                        }

                        if (type == "Pdf" || type == "Preview")
                        {
                            string pdf = tempFile;
                            pdf = pdf.Substring(0, pdf.Length - 3);
                            pdf += "pdf";
                            if (System.IO.File.Exists(pdf))
                            {
                                System.IO.File.Delete(pdf);
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {
                throw;
            }

            
        }
        #endregion
    }
}
