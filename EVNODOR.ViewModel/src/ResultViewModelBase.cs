/*
 * Builds a XAML FlowDocument as text in one shared StringBuilder, with paragraphs, text blocks,
 * tables, images and sub- or superscript runs. InitFlowDocument clears the builder and opens the
 * root element, the Write methods append blocks in call order, and ExitFlowDocument closes the
 * root. The table writers call WriteFLine for every cell, so cell paragraphs land inside the open
 * cell tags. Text, colors and image sources go into the markup as given, unless the caller first
 * passes them through ReplaceXAMLSigns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EVNODOR.ViewModel
{
	/// <summary>
	/// Derived classes supply HeaderText and build their output with the protected helpers; since
	/// every helper appends to the same sb, one instance builds one document at a time.
	/// </summary>
	public abstract class ResultViewModelBase : ViewModelBase
	{
		public abstract string HeaderText { get; }

		/// <summary>
		/// Accumulates the markup across all helper calls until InitFlowDocument resets its length
		/// to zero.
		/// </summary>
		protected StringBuilder sb = new StringBuilder();
		protected double einsKommaNull = 1.0001;

		protected void WriteLine()
		{
			WriteLine(string.Empty);
		}

		/// <summary>
		/// Appends the text and a CR LF pair with no markup around it, unlike the WriteF methods.
		/// </summary>
		protected void WriteLine(string text)
		{
			sb.Append(text);
			sb.Append("\r\n");
		}

		protected void Write(string text)
		{
			sb.Append(text);
		}

		protected void WriteFLine()
		{
			WriteFLine(string.Empty);
		}

		protected void WriteFLine(string text)
		{
			WriteFLine(text, "Black", false);
		}

		/// <summary>
		/// Sends the alignment on to the full overload while keeping black, non-bold text; table
		/// cells use this to align values.
		/// </summary>
		protected void WriteFLine(string text, string align)
		{
			WriteFLine(text, "Black", false, align, "", false);
		}

		/// <summary>
		/// Writes a paragraph with no alignment, font size or KeepTogether attributes; color goes
		/// in verbatim as a brush name such as "Black".
		/// </summary>
		protected void WriteFLine(string text, string color, bool bold)
		{
			sb.Append("<Paragraph>");
			sb.Append(string.Format("<Span Foreground=\"{0}\">", color));
			if (bold) sb.Append("<Bold>");
			sb.Append(text);
			if (bold) sb.Append("</Bold>");

			sb.Append("</Span>");
			sb.Append("</Paragraph>");
		}

		/// <summary>
		/// A call with only three arguments binds to the overload above, so this one is reached
		/// only when an alignment or later argument is passed. Null or empty align and fontsize
		/// leave out their attributes, and KeepTogether is always written as "True" or "False".
		/// </summary>
		protected void WriteFLine(string text, string color, bool bold, string align = "", string fontzize = "", bool keeptogether = false)
		{
			if (align != null && align != "")
				sb.Append(string.Format("<Paragraph TextAlignment=\"{0}\" KeepTogether=\"{1}\">", align, keeptogether));
			else
				sb.Append(string.Format("<Paragraph KeepTogether=\"{0}\">", keeptogether));
			if (fontzize != null && fontzize != "")
				sb.Append(string.Format("<Span Foreground=\"{0}\" FontSize=\"{1}\">", color, fontzize));
			else
				sb.Append(string.Format("<Span Foreground=\"{0}\">", color));
			if (bold) sb.Append("<Bold>");
			sb.Append(text);
			if (bold) sb.Append("</Bold>");

			sb.Append("</Span>");
			sb.Append("</Paragraph>");
		}

		/// <summary>
		/// A null header skips the underlined title, and null lines are skipped, so none of them
		/// adds an empty break.
		/// </summary>
		protected void WriteFTextBlock(string header, List<string> lines, bool keeptogether = false)
		{
			sb.Append(string.Format("<Paragraph KeepTogether=\"{0}\">", keeptogether));
			if (header != null)
			{
				sb.Append("<Underline><Bold>");
				sb.Append(header);
				sb.Append("</Bold></Underline>");
				sb.Append("<LineBreak/>");
			}
			if (lines != null)
			{
				foreach (string line in lines)
				{
					if (line != null)
					{
						sb.Append(line);
						sb.Append("<LineBreak/>");
					}
				}
			}

			//remove last <LineBreak/>
			if (sb.ToString().EndsWith("<LineBreak/>"))
				sb.Remove(sb.Length - 12, 12);
			// The trimming above removes 12 characters, the length of "<LineBreak/>", so the last
			// line has no break after it; with no header and no lines nothing is trimmed.
			sb.Append("</Paragraph>");
		}

		/// <summary>
		/// The header is written even when null, coloredLines must be non-null whenever lines has
		/// entries, and xml:space="preserve" keeps the spacing inside each line.
		/// </summary>
		protected void WriteFTextBlock(string header, List<string> lines, List<int> coloredLines, string color, bool keeptogether = false)
		{
			sb.Append(string.Format("<Paragraph xml:space=\"preserve\" KeepTogether=\"{0}\">", keeptogether));
			sb.Append("<Underline><Bold>");
			sb.Append(header);
			sb.Append("</Bold></Underline>");
			sb.Append("<LineBreak/>");
			if (lines != null)
			{
				foreach (string line in lines)
				{
					// IndexOf returns the first match, so equal lines share one index: for lines
					// "a","b","a" with coloredLines [2], neither "a" is colored.
					if (coloredLines.Contains(lines.IndexOf(line)))
						sb.Append(string.Format("<Span Foreground=\"{0}\"><Bold>", color));
					sb.Append(line);
					if (coloredLines.Contains(lines.IndexOf(line)))
						sb.Append("</Bold></Span>");
					sb.Append("<LineBreak/>");
				}
			}

			//remove last <LineBreak/>
			sb.Remove(sb.Length - 12, 12);
			// The removal above runs without a check, so with lines null it drops the break after
			// the header.
			sb.Append("</Paragraph>");
		}


		/// <summary>
		/// Title is required (its Length is read), and cell colors, backgrounds and the border are
		/// fixed per call.
		/// </summary>
		protected void WriteTableBlock(int nCols, string title, List<string> headers, List<List<string>> lines, string titleBG, string headerBG,
						string titlecolor, string headercolor, bool showBorder)
		{
			if (showBorder)
				sb.Append("<Table CellSpacing=\"0\" BorderBrush=\"Black\" BorderThickness=\"0.3\">");
			else
				sb.Append("<Table>");
			sb.Append("<Table.Columns>");
			for (int i = 0; i < nCols; i++)
				sb.Append("<TableColumn />");
			sb.Append("</Table.Columns>");
			sb.Append("<TableRowGroup>");

			if (title.Length > 0)
			{
				if (titleBG != null && titleBG.Length>0)
					sb.Append(string.Format("<TableRow Background=\"{0}\">", titleBG));
				else
					sb.Append("<TableRow>");
				sb.Append(string.Format("<TableCell ColumnSpan=\"{0}\">", nCols.ToString()));
				WriteFLine(title, titlecolor, true);
				sb.Append("</TableCell>");
				sb.Append("</TableRow>");
			}
			if(headers!=null)
			{
				int c = 1;
				if (headerBG != null && headerBG.Length > 0)
					sb.Append(string.Format("<TableRow Background=\"{0}\">", headerBG));
				else
					sb.Append("<TableRow>");

				foreach (string header in headers)
				{
					if (showBorder)
						sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
					else
						sb.Append("<TableCell>");
					WriteFLine(header, headercolor, true);
					sb.Append("</TableCell>");
					// The counter is tested after the cell is written, so with nCols = 2 a row of
					// four headers emits three cells.
					if (c++ > nCols) break;
				}
				sb.Append("</TableRow>");
			}

			if(lines!=null)
			{
				foreach (List<string> line in lines)
				{
					if (line != null)
					{
						sb.Append("<TableRow>");
						int k = 1; //number of cells per row
						foreach (string value in line)
						{
							if (showBorder)
								sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
							else
								sb.Append("<TableCell>");
							// Only the first cell of a row keeps default alignment; every later
							// value is right-aligned.
							if (k > 1)
								WriteFLine(value, "Right");
							else
								WriteFLine(value);
							sb.Append("</TableCell>");
							if (k++ > nCols) break;
						}
						sb.Append("</TableRow>");
					}
				}
			}
			sb.Append("</TableRowGroup>");
			sb.Append("</Table>");
		}

		/// <summary>
		/// Extends the table above with column widths, per-cell spans, alignments, an optional
		/// group-header row and an optional keep-together wrapper.
		/// </summary>
		protected void WriteTableBlock(int nCols, string title, List<string> headers, List<List<string>> lines, string titleBG, string headerBG,
				   string titlecolor, string headercolor, bool showBorder, List<int> colWidth = null, List<List<int>> colspan = null, 
				string headerAlign = "Left", string textAlign = "Right", string firstAlign = "Left", string titleAlign = "Center", 
				List<string> groupheaders = null, List<int> groupheaderspan = null, bool keeptogether = false)
		{
			// The table is placed inside a Figure within a KeepTogether paragraph, so the two end
			// tags after the row group must match this opening.
			if (keeptogether)
			{
				sb.Append("<Paragraph KeepTogether=\"True\">");
				sb.Append("<Figure Margin=\"0,5\" Padding=\"0,0\" CanDelayPlacement=\"False\" HorizontalAnchor=\"ColumnLeft\" HorizontalOffset=\"0\">");
			}
			if (showBorder)
				sb.Append("<Table CellSpacing=\"0\" BorderBrush=\"Black\" BorderThickness=\"0.3\">");
			else
				sb.Append("<Table>");
			sb.Append("<Table.Columns>");
			for (int i = 0; i < nCols; i++)
			{
				// A zero or missing width entry leaves that column at its default width, so
				// colWidth may be shorter than nCols.
				if (colWidth!=null && i<colWidth.Count && colWidth[i]!=0)
					sb.Append(string.Format("<TableColumn Width=\"{0}\"/>", colWidth[i]));
				else
					sb.Append("<TableColumn />");
			}
			sb.Append("</Table.Columns>");
			sb.Append("<TableRowGroup>");

			if (title.Length > 0)
			{
				if (titleBG != null && titleBG.Length > 0)
					sb.Append(string.Format("<TableRow Background=\"{0}\">", titleBG));
				else
					sb.Append("<TableRow>");
				sb.Append(string.Format("<TableCell ColumnSpan=\"{0}\">", nCols.ToString()));
				// Defaults to black here, because this title goes through the full WriteFLine
				// overload, which writes the color as given.
				if (titlecolor == null || titlecolor == "") titlecolor = "Black";
				WriteFLine(title, titlecolor, true, titleAlign);
				sb.Append("</TableCell>");
				sb.Append("</TableRow>");
			}
			if (groupheaders != null)
			{
				int c = 1;
				if (headerBG != null && headerBG.Length > 0)
					sb.Append(string.Format("<TableRow Background=\"{0}\">", headerBG));
				else
					sb.Append("<TableRow>");

				foreach (string header in groupheaders)
				{
					sb.Append("<TableCell");
					if (showBorder)
						sb.Append(" BorderBrush=\"Black\" BorderThickness=\"0.3\"");
					// Spans are matched to group headers by position, so groupheaderspan needs an
					// entry for each header written; an entry of 1 or less adds no span.
					if (groupheaderspan != null && groupheaderspan[c - 1]>1)
						sb.Append(string.Format(" ColumnSpan=\"{0}\"", groupheaderspan[c - 1].ToString()));
					sb.Append(">");
					WriteFLine(header, headercolor, true, headerAlign);
					sb.Append("</TableCell>");
					if (c++ > nCols) break;
				}
				sb.Append("</TableRow>");
			}

			if (headers != null)
			{
				int c = 1;
				if (headerBG != null && headerBG.Length > 0)
					sb.Append(string.Format("<TableRow Background=\"{0}\">", headerBG));
				else
					sb.Append("<TableRow>");

				foreach (string header in headers)
				{
					if (showBorder)
						sb.Append("<TableCell BorderBrush=\"Black\" BorderThickness=\"0.3\">");
					else
						sb.Append("<TableCell>");
					WriteFLine(header, headercolor, true, headerAlign);
					sb.Append("</TableCell>");
					if (c++ > nCols) break;
				}
				sb.Append("</TableRow>");
			}

			if (lines != null)
			{
				// q counts every entry of lines, null rows included, so colspan rows line up with
				// lines by index even when some rows are skipped.
				int q = 0;
				foreach (List<string> line in lines)
				{
					if (line != null)
					{
						sb.Append("<TableRow>");
						int k = 1; //number of cells per row
						int w = 0;
						foreach (string value in line)
						{
							sb.Append("<TableCell Padding=\"2,2\"");
							if (showBorder) 
								sb.Append(" BorderBrush=\"Black\" BorderThickness=\"0.3\"");
							// colspan[q][w] must exist for each cell written in each row when
							// colspan is given; for example, a value of 3 makes that cell cover
							// three columns.
							if (colspan != null && colspan[q][w] > 1)
								sb.Append(string.Format(" ColumnSpan=\"{0}\"", colspan[q][w].ToString()));
							sb.Append(">");
							// The first cell takes firstAlign and the rest take textAlign, which
							// default to Left and Right.
							if (k > 1)
								WriteFLine(value, textAlign);
							else
								WriteFLine(value, firstAlign);
							sb.Append("</TableCell>");
							w++;
							if (k++ > nCols) break;
						}
						sb.Append("</TableRow>");
					}
					q++;
				}
			}
			sb.Append("</TableRowGroup>");
			sb.Append("</Table>");
			if (keeptogether) {
				sb.Append("</Figure>");
				sb.Append("</Paragraph>");
			}
		}

		/// <summary>
		/// Places the image as its own centred block with a 10-unit margin; the source string goes
		/// into the attribute unescaped.
		/// </summary>
		protected void WriteImage(string sImgName, int width, int height)
		{
			sb.Append("<BlockUIContainer>");
			sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>",
				sImgName, width, height));
			sb.Append("</BlockUIContainer>");
		}
		/// <summary>
		/// Same image markup as a run, for use inside a paragraph rather than between blocks.
		/// </summary>
		protected void WriteInlineImage(string sImgName, int width, int height)
		{
			sb.Append("<InlineUIContainer>");
			sb.Append(string.Format("<Image Source=\"{0}\" Width=\"{1}\" Height=\"{2}\" HorizontalAlignment=\"Center\" Margin=\"10\"/>",
				sImgName, width, height));
			sb.Append("</InlineUIContainer>");
		}



		/// <summary>
		/// Clearing sb first drops any earlier document, and null or empty arguments fall back to
		/// Palatino Linotype, size 12 and Auto column width.
		/// </summary>
		protected void InitFlowDocument(string fontfamily = "", string fontsize = "", string colWidth = "")
		{
			sb.Length = 0;
			if (fontfamily == null || fontfamily == "") fontfamily = "Palatino Linotype";
			if (fontsize == null || fontsize == "") fontsize = "12";
			if (colWidth == null || colWidth == "") colWidth = "Auto";

			sb.Append(string.Format("<FlowDocument PagePadding=\"10\" xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"  FontFamily=\"{0}\" FontSize=\"{1}\" ColumnWidth=\"{2}\">",
				fontfamily, fontsize, colWidth));
		}
		protected void ExitFlowDocument()
		{
			sb.Append("</FlowDocument>");
		}

		/// <summary>
		/// The ampersand is replaced first, so any ampersand in the replacement strings for the
		/// later characters is not replaced again.
		/// </summary>
		protected string ReplaceXAMLSigns(string line)
		{
			line = line.Replace("&", SymbolCodes.And);
			line = line.Replace("<", SymbolCodes.LessThan);
			line = line.Replace(">", SymbolCodes.GreaterThan);
			line = line.Replace("\"", SymbolCodes.Backslash);
			return line;
		}

		/// <summary>
		/// text must be non-empty, since its first character is read. A leading digit or
		/// UseBaseline lowers the run with an explicit size (default 8), while other text uses the
		/// font's subscript variants and ignores fontsize. The result is returned, not appended,
		/// for use inside text passed to the writers.
		/// </summary>
		protected string Subscript(string text, string fontsize = "", bool UseBaseline = false)
		{
			if (fontsize == null || fontsize == "") fontsize = "8";
			if (Char.IsDigit(text[0])|UseBaseline)
				return string.Format("<Run FontFamily=\"Palatino Linotype\" BaselineAlignment=\"Subscript\" FontSize=\"{1}\">{0}</Run>", text, fontsize);
			else
				return string.Format("<Run FontFamily=\"Palatino Linotype\" Typography.Variants=\"Subscript\">{0}</Run>", text);
		}

		/// <summary>
		/// Mirrors Subscript with superscript placement, under the same non-empty text rule and
		/// size default.
		/// </summary>
		protected string Superscript(string text, string fontsize = "", bool UseBaseline = false)
		{
			if (fontsize == null || fontsize == "") fontsize = "8";
			if (Char.IsDigit(text[0])|UseBaseline)
				return string.Format("<Run FontFamily=\"Palatino Linotype\" BaselineAlignment=\"Superscript\" FontSize=\"{1}\">{0}</Run>", text, fontsize);
			else
				return string.Format("<Run FontFamily=\"Palatino Linotype\" Typography.Variants=\"Superscript\">{0}</Run>", text);
		}



	}


}
