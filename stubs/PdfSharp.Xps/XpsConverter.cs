// Stand-in for PdfSharp.Xps's XpsConverter, written from the project's callers and built on PDFsharp.
// It reads the XPS package (a zip): the FixedPage parts in document order and each page's Width and
// Height, and writes a PDF with one page of that size per XPS page. The page content is not rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PdfSharp.Xps
{
    /// <summary>Converts an XPS file into a PDF file (stand-in: blank pages of the XPS page sizes).</summary>
    public static class XpsConverter
    {
        /// <summary>
        /// Writes <paramref name="pdfFilename"/> with one page per FixedPage of the document number
        /// <paramref name="docIndex"/> (0-based) of the XPS file's document sequence. XPS sizes are in
        /// 1/96 inch and become PDF points (1/72 inch).
        /// </summary>
        public static void Convert(string xpsFilename, string pdfFilename, int docIndex)
        {
            if (xpsFilename == null) throw new ArgumentNullException(nameof(xpsFilename));
            if (pdfFilename == null) throw new ArgumentNullException(nameof(pdfFilename));

            List<XpsPageSize> pages = XpsPackageReader.ReadPageSizes(xpsFilename, docIndex);
            if (pages.Count == 0)
                throw new InvalidDataException("The XPS file '" + xpsFilename + "' contains no FixedPage.");

            using (PdfDocument pdf = new PdfDocument())
            {
                pdf.Info.Title = Path.GetFileNameWithoutExtension(xpsFilename);
                pdf.Info.Creator = "PdfSharp.Xps stand-in";
                foreach (XpsPageSize size in pages)
                {
                    PdfPage page = pdf.AddPage();
                    page.Width = XUnit.FromPoint(size.Width * 72.0 / 96.0);
                    page.Height = XUnit.FromPoint(size.Height * 72.0 / 96.0);
                }
                pdf.Save(pdfFilename);
            }
        }
    }

    /// <summary>Width and height of one XPS FixedPage, in XPS units (1/96 inch).</summary>
    internal struct XpsPageSize
    {
        public double Width;
        public double Height;
    }

    /// <summary>Reads the FixedPage parts of an XPS package in document order.</summary>
    internal static class XpsPackageReader
    {
        // A4 in 1/96 inch, used when a page names no size.
        const double DefaultWidth = 793.7;
        const double DefaultHeight = 1122.5;

        public static List<XpsPageSize> ReadPageSizes(string xpsFilename, int docIndex)
        {
            using (ZipArchive zip = ZipFile.OpenRead(xpsFilename))
            {
                Dictionary<string, ZipArchiveEntry> parts = new Dictionary<string, ZipArchiveEntry>(StringComparer.OrdinalIgnoreCase);
                foreach (ZipArchiveEntry e in zip.Entries)
                    parts["/" + e.FullName.TrimStart('/')] = e;

                List<string> pageParts = PagesInDocumentOrder(parts, docIndex);
                if (pageParts.Count == 0)
                {
                    // No readable document structure: take every FixedPage part, ordered by name.
                    pageParts = parts.Keys.Where(k => k.EndsWith(".fpage", StringComparison.OrdinalIgnoreCase))
                                          .OrderBy(k => k, NaturalComparer.Instance).ToList();
                }

                List<XpsPageSize> result = new List<XpsPageSize>();
                foreach (string part in pageParts)
                {
                    XpsPageSize size = new XpsPageSize { Width = DefaultWidth, Height = DefaultHeight };
                    ZipArchiveEntry entry;
                    if (parts.TryGetValue(part, out entry))
                    {
                        XElement root = LoadXml(entry).Root;
                        size.Width = ParseLength(root?.Attribute("Width")?.Value, DefaultWidth);
                        size.Height = ParseLength(root?.Attribute("Height")?.Value, DefaultHeight);
                    }
                    result.Add(size);
                }
                return result;
            }
        }

        /// <summary>Follows FixedDocumentSequence -> FixedDocument -> PageContent Source.</summary>
        static List<string> PagesInDocumentOrder(Dictionary<string, ZipArchiveEntry> parts, int docIndex)
        {
            List<string> pages = new List<string>();
            string seqPart = parts.Keys.FirstOrDefault(k => k.EndsWith(".fdseq", StringComparison.OrdinalIgnoreCase));
            List<string> docs = new List<string>();
            if (seqPart != null)
            {
                foreach (XElement docRef in LoadXml(parts[seqPart]).Descendants().Where(x => x.Name.LocalName == "DocumentReference"))
                {
                    string src = docRef.Attribute("Source")?.Value;
                    if (!string.IsNullOrEmpty(src))
                        docs.Add(Resolve(seqPart, src));
                }
            }
            else
            {
                docs.AddRange(parts.Keys.Where(k => k.EndsWith(".fdoc", StringComparison.OrdinalIgnoreCase)).OrderBy(k => k, NaturalComparer.Instance));
            }
            if (docs.Count == 0)
                return pages;
            if (docIndex < 0 || docIndex >= docs.Count)
                docIndex = 0;

            ZipArchiveEntry docEntry;
            if (!parts.TryGetValue(docs[docIndex], out docEntry))
                return pages;
            foreach (XElement pc in LoadXml(docEntry).Descendants().Where(x => x.Name.LocalName == "PageContent"))
            {
                string src = pc.Attribute("Source")?.Value;
                if (!string.IsNullOrEmpty(src))
                    pages.Add(Resolve(docs[docIndex], src));
            }
            return pages;
        }

        static XDocument LoadXml(ZipArchiveEntry entry)
        {
            using (Stream s = entry.Open())
                return XDocument.Load(s);
        }

        /// <summary>Resolves a part reference relative to the referring part, giving "/a/b/c".</summary>
        static string Resolve(string fromPart, string source)
        {
            source = Uri.UnescapeDataString(source.Replace('\\', '/'));
            if (source.StartsWith("/"))
                return Normalize(source);
            int slash = fromPart.LastIndexOf('/');
            return Normalize(fromPart.Substring(0, slash + 1) + source);
        }

        static string Normalize(string path)
        {
            List<string> segs = new List<string>();
            foreach (string s in path.Split('/'))
            {
                if (s.Length == 0 || s == ".") continue;
                if (s == "..") { if (segs.Count > 0) segs.RemoveAt(segs.Count - 1); continue; }
                segs.Add(s);
            }
            return "/" + string.Join("/", segs);
        }

        static double ParseLength(string text, double fallback)
        {
            double v;
            if (text != null && double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) && v > 0)
                return v;
            return fallback;
        }

        /// <summary>Orders "2.fpage" before "10.fpage".</summary>
        sealed class NaturalComparer : IComparer<string>
        {
            public static readonly NaturalComparer Instance = new NaturalComparer();
            public int Compare(string a, string b)
            {
                int i = 0, j = 0;
                while (i < a.Length && j < b.Length)
                {
                    if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
                    {
                        int si = i, sj = j;
                        while (i < a.Length && char.IsDigit(a[i])) i++;
                        while (j < b.Length && char.IsDigit(b[j])) j++;
                        string na = a.Substring(si, i - si).TrimStart('0'), nb = b.Substring(sj, j - sj).TrimStart('0');
                        int c = na.Length != nb.Length ? na.Length.CompareTo(nb.Length) : string.CompareOrdinal(na, nb);
                        if (c != 0) return c;
                    }
                    else
                    {
                        int c = char.ToUpperInvariant(a[i]).CompareTo(char.ToUpperInvariant(b[j]));
                        if (c != 0) return c;
                        i++; j++;
                    }
                }
                return (a.Length - i).CompareTo(b.Length - j);
            }
        }
    }
}
