/*
 * Combines temporary XPS report files and presents the finished report. MergeXpsDocument copies
 * the document references of several open XPS packages into one fixed-document sequence and writes
 * it to a new XPS file. MergeXpsDocumentToPdf converts each temporary XPS file to a PDF beside it
 * and appends the pages into one PDF. showReport reads the Report/ExportFormat setting and then
 * previews or opens a PDF, prints through InvokePrint, or launches an external XPS viewer. Clear
 * resets the report fields and deletes the report file. Two comparers order points by X then Y, or
 * by Y then X, treating coordinates within 0.0001 as equal.
 */
using HDFrame.Data;
using HDFrame.PdfViewer;
using EVNODOR.Contracts;
using EVNODOR.ViewModel.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using PdfSharp.Xps;

namespace EVNODOR.ViewModel
{
    public partial class ReportGenerator : ResultViewModelBase
    {
        /// <summary>
        /// Any existing file at newFile is deleted first so the package is created fresh. Each
        /// source document is disposed by the using block after its references are copied, so
        /// callers must not use those documents afterwards. The returned target package stays open
        /// and belongs to the caller.
        /// </summary>
        public XpsDocument MergeXpsDocument(string newFile, List<XpsDocument> sourceDocuments)
        {
            if (File.Exists(newFile))
            {
                File.Delete(newFile);
            }
            XpsDocument targetDocument = new XpsDocument(newFile, FileAccess.ReadWrite);
            XpsDocumentWriter xpsWriter = XpsDocument.CreateXpsDocumentWriter(targetDocument);
            FixedDocumentSequence xpsDocument = new FixedDocumentSequence();

            foreach (XpsDocument xpsDoc in sourceDocuments)
            {
                using (xpsDoc)
                {
                    FixedDocumentSequence srcFDS = xpsDoc.GetFixedDocumentSequence();
                    foreach (var item in srcFDS.References)
                    {
                        // The new reference gets the original's Source and BaseUri so its relative
                        // URI resolves against the source package. GetDocument(true) loads the
                        // fixed document now, before the source package is closed, and SetDocument
                        // attaches that loaded instance to the new reference.
                        DocumentReference dr = new DocumentReference();
                        dr.Source = item.Source;
                        ((IUriContext)dr).BaseUri = ((IUriContext)item).BaseUri;
                        FixedDocument refFD = dr.GetDocument(true);
                        dr.SetDocument(refFD);
                        xpsDocument.References.Add(dr);
                    }
                    xpsDoc.Close();
                }
            }
            // The whole merged sequence is serialized into the target package in one call, after
            // all sources are processed.
            xpsWriter.Write(xpsDocument);

            return targetDocument;
            
        }
        /// <summary>
        /// sourceDocuments and tempnamelist are matched by index: tempnamelist[i] is the file path
        /// behind sourceDocuments[i]. The loop runs over sourceDocuments.Count, so tempnamelist
        /// needs at least that many entries.
        /// </summary>
        public void MergeXpsDocumentToPdf(string newFile, List<XpsDocument> sourceDocuments, List<string>tempnamelist)
        {
            if (File.Exists(newFile))
            {
                File.Delete(newFile);
            }
            // Create a new PDF document
            PdfSharp.Pdf.PdfDocument outputDocument = new PdfSharp.Pdf.PdfDocument();
            double dProgress = 10.0 / tempnamelist.Count;

            // Open the source documents
            for (int i = 0; i < sourceDocuments.Count; i++)
            {
                // A source that fails to close, convert or open is skipped, and the remaining ones
                // are still merged.
                try
                {
                    // The XPS package is closed before conversion so the converter can read the
                    // file at that path.
                    sourceDocuments[i].Close();
                    String tmpStr = tempnamelist[i];
                    // The output name replaces the last three characters with pdf, e.g. report.xps
                    // becomes report.pdf, which relies on a three-letter extension.
                    tmpStr = tmpStr.Substring(0, tmpStr.Length - 3);
                    tmpStr += "pdf";
                    XpsConverter.Convert(tempnamelist[i], tmpStr, 0);
                    // Opening in Import mode is what allows this document's pages to be added to
                    // outputDocument.
                    PdfSharp.Pdf.PdfDocument sourceDocument = PdfSharp.Pdf.IO.PdfReader.Open(tmpStr, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
                    // Iterate pages
                    int count = sourceDocument.PageCount;
                    for (int idx = 0; idx < count; idx++)
                    {
                        var page = sourceDocument.Pages[idx];
                        outputDocument.AddPage(page);
                    }
                }
                catch (Exception)
                {

                }
            }

            outputDocument.Save(newFile);
            
        }

        /// <summary>
        /// Returns at once when no report is open, and derives pdfFileName from reportFileName the
        /// same way as above. In Pdf and Preview modes the XPS file is converted only if no PDF of
        /// that name exists yet. Preview shows the PDF modally and then deletes it, while Pdf hands
        /// it to the shell. Printer mode prints and returns without deleting the XPS file. Any
        /// other value, including the empty default, opens the XPS file in xpsrchvw.exe and waits
        /// for that process to exit.
        /// </summary>
        public void showReport()
        {
            try
            {
                //
                // 取得报表模式
                //
                if (xpsReport == null) return;
                String exportFormat = HDFrame.Setting.GetValue<string>("Report", "ExportFormat", "");

                String pdfFileName = this.reportFileName;
                pdfFileName = pdfFileName.Substring(0, pdfFileName.Length - 3); ;
                pdfFileName += "pdf";

                try
                {// 先试试能不能显示
                    if (exportFormat == "Pdf" || exportFormat == "Preview")
                    {
                        xpsReport.Close();
                        if (File.Exists(this.reportFileName)
                            && !File.Exists(pdfFileName))
                            XpsConverter.Convert(this.reportFileName, pdfFileName,0);
                        if (File.Exists(pdfFileName))
                        {
                            if (exportFormat == "Preview")
                            {
                                PdfPreview pp = new PdfPreview(pdfFileName);
                                pp.Title = MenuResource.BtNamePreview;
                                pp.ShowDialog();
                                File.Delete(pdfFileName);
                            }
                            else
                            {
                                Process.Start(new ProcessStartInfo(pdfFileName) { UseShellExecute = true });
                            }
                        }
                        else throw new Exception("file(" + pdfFileName + ") not found.");
                    }
                    else
                    {
                        if (exportFormat == "Printer")
                        {
                            this.InvokePrint(xpsReport);
                            xpsReport.Close();
                            this.xpsReport = null;
                            return;
                        }
                        ProcessStartInfo ps = new ProcessStartInfo();
                        ps.FileName = "xpsrchvw.exe";
                        ps.Arguments = "\"" + this.reportFileName + "\"";
                        ps.Verb = "open";
                        xpsReport.Close();

                        if (File.Exists(this.reportFileName))
                        {
                            using (Process p = Process.Start(ps))
                            {
                                p.WaitForExit();
                            }
                        }
                        else throw new Exception(String.Format("file({0}) not found.", this.reportFileName));


                    }
                }
                catch
                {
                    // If any display step fails, this falls back to the PdfPreview window on
                    // pdfFileName and returns early, so the XPS file is not deleted on this path.
                    PdfPreview pp = new PdfPreview(pdfFileName);
                    pp.ShowDialog();
                    xpsReport.Close();
                    this.xpsReport = null;
                    return;
                }
                // Reached only after the Pdf, Preview or viewer paths succeed. The XPS file is
                // deleted and the field cleared, so the next call returns at the null check.
                File.Delete(this.reportFileName);
                xpsReport.Close();
                this.xpsReport = null;
            }
            catch (Exception e)
            {
                // Any failure, including one from the fallback preview, is rethrown as a new
                // Exception that carries only the inner message.
                throw new Exception("unexpected Exception in ReportGenerator::CreateXpsReport()." + e.Message);
            }
        }
        /// <summary>
        /// Shows a print dialog that lets the user choose a page range; cancelling it prints
        /// nothing. For user-chosen pages, the sequence's paginator is wrapped in
        /// PageRangeDocumentPaginator with pd.PageRange. Otherwise the whole sequence is printed.
        /// </summary>
        private void InvokePrint(XpsDocument xpsDocument)
        {
            PrintDialog pd = new PrintDialog() 
            { 
                PageRangeSelection = PageRangeSelection.AllPages 
                ,UserPageRangeEnabled = true
            }; 
            if (pd.ShowDialog().GetValueOrDefault()) 
            {
                FixedDocumentSequence fixedDocSeq = xpsDocument.GetFixedDocumentSequence();

                if (pd.PageRangeSelection == PageRangeSelection.UserPages)
                {
                    if (fixedDocSeq == null) return;
                    var pageRangeDocPag = new PageRangeDocumentPaginator(fixedDocSeq.DocumentPaginator, pd.PageRange);
                    pd.PrintDocument(pageRangeDocPag, "print report");
                }
                else
                    if (fixedDocSeq != null)
                        pd.PrintDocument(fixedDocSeq.DocumentPaginator, "print report");
            } 
        }
        /// <summary>
        /// Drops the report references, deletes the report file if present, and resets page
        /// numbering to start at 1 with no prefix or suffix. If the deletion throws, only
        /// reportFileName is cleared and the numbering fields keep their values.
        /// </summary>
        public void Clear()
        {
            try
            {
                this.pos2report = null;
                this.xpsReport = null;
                if (File.Exists(this.reportFileName))
                    File.Delete(this.reportFileName);
                this.reportFileName = "";
                this.pagestartnr = 1;
                this.pagecount = 0;
                this.pagenrprefix = "";
                this.pagenrsuffix = "";
            }
            catch { this.reportFileName = ""; }
        }

    }

    /// <summary>
    /// Orders points by X, then by Y. Coordinates differing by less than 0.0001 count as equal,
    /// e.g. (1, 2) against (1.00005, 3) falls through to the Y comparison and returns -1.
    /// </summary>
    public class PointCompareXY : IComparer<System.Windows.Point>
    {
        public int Compare(System.Windows.Point A, System.Windows.Point B)
        {
            double tor = 0.0001;
            if (A == B)
                return 0; // 同一个点
            else if (Math.Abs(A.X - B.X) < tor)
            {
                if (Math.Abs(A.Y - B.Y) < tor) return 0;
                else
                {
                    if (A.Y > B.Y) return 1;
                    else return -1;
                }
            }
            else
            {
                if (A.X > B.X) return 1;
                else return -1;
            }
        }
    }
    /// <summary>
    /// Uses the same tolerance as PointCompareXY but compares Y first, e.g. (5, 1) against (2,
    /// 1.00001) returns 1, because the Y values match within 0.0001 and 5 &gt; 2.
    /// </summary>
    public class PointCompareYX : IComparer<System.Windows.Point>
    {
        public int Compare(System.Windows.Point A, System.Windows.Point B)
        {
            double tor = 0.0001;
            if (A == B)
                return 0; // 同一个点
            else if (Math.Abs(A.Y - B.Y) < tor)
            {
                if (Math.Abs(A.X - B.X) < tor) return 0;
                else
                {
                    if (A.X > B.X) return 1;
                    else return -1;
                }

            }
            else
            {
                if (A.Y > B.Y) return 1;
                else return -1;
            }
        }
    }
}
