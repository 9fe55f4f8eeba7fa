/*
 * Builds XAML fragments as LINQ to XML Canvas elements for the report. The first method draws an
 * interaction diagram for a socket: it plots the design curve of shear against tensile force, read
 * from a data file, and marks the present load on it. The second method draws the hole pattern of
 * a plate with its anchor and nail holes. Both draw in their own unscaled units and size the
 * result with a ScaleTransform in Canvas.LayoutTransform. Numbers are written with a fixed '.'
 * decimal separator so the markup parses the same under any current culture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Markup;
using System.Xml.Serialization;
using System.Xml.Linq;
using Telerik.Windows.Controls;
using HDFrame.Data;
using HDFrame.Common;
using HDFrame.Contact;
using HDFrame.Globalization;
using EVNODOR.Services;
using EVNODOR.Contracts;
using EVNODOR.Windows.Commands;
using System.Globalization;
using DataSetClass = EVNODOR.DataSet.DataSet;
using EVNODOR.Windows;
using System.Windows.Markup.Primitives;

namespace EVNODOR.ViewModel
{
	public partial class ReportGenerator : ResultViewModelBase
	{
		/// <summary>
		/// Returns the socket diagram with shear V on the x axis and tensile force N on the y axis;
		/// one drawing unit is one kN before scaling. Labels go through ExportText, and the lines
		/// use handleBrush1 for frame and curve, handleBrush2 for the grid and handleBrush4 for the
		/// load marker.
		/// </summary>
		private XElement AddSocketInteractionDiagramVN(IResultsHSCB results) {
			// Erstellung Interaktionsdiagramm für Muffen - var. Normalkraft N - var. Querkraft V

			// Standardausdruck für den Dezimentrenner definieren
			NumberFormatInfo formatInfo = new NumberFormatInfo();
			formatInfo.NumberDecimalSeparator = ".";

			// Default axis ranges in kN and grid step; diameters 13, 15 and any unlisted value
			// keep these, together with text size 6 and scale 1.
			int Vmax = 80;
			int Nmax = 100;
			int dS = 5;
			double textSize = 6;
			double sc = 1;
			// Larger diameters get larger ranges and a smaller scale. For example, diameter 25
			// draws 320 by 360 units at 0.7, while diameter 12 keeps 80 by 100 but is enlarged 2.5
			// times.
			switch (results.HSCB.Durchmesser) {
				case 12:
					textSize = 12;
					sc = 2.5;
					break;
				case 13:
					break;
				case 14:
					Vmax = 100;
					Nmax = 120;
					textSize = 12;
					sc = 2;
					break;
				case 15:
					break;
				case 16:
					Vmax = 100;
					Nmax = 130;
					textSize = 10;
					sc = 2;
					break;
				case 20:
					Vmax = 160;
					Nmax = 200;
					textSize = 10;
					sc = 1.2;
					break;
				case 25:
					Vmax = 320;
					Nmax = 360;
					textSize = 6;
					sc = 0.7;
					break;
				default:
					break;
			}

			// Canvas für Interaktionsdiagramm Schraube initialisieren
			XElement canvasVN = new XElement("Canvas",
				new XAttribute("Width", "700"),
				new XAttribute("Height", "300"),
				new XAttribute("Margin", "200,0,0,0"));

			XElement CanvasLayout = new XElement("ScaleTransform",
			new XAttribute("ScaleX", sc.ToString(formatInfo)),
			new XAttribute("ScaleY", sc.ToString(formatInfo)));
			// The transform is set as the property element Canvas.LayoutTransform, so layout
			// measures the scaled size and not just the rendered one.
			canvasVN.Add(new XElement(canvasVN.Name + ".LayoutTransform", CanvasLayout));

			// Canvas mit Rahmen und Gitternetz füllen
			canvasVN.Add(
				new XElement("Line",
					new XAttribute("X1", 0.ToString(formatInfo)),
					new XAttribute("Y1", Nmax.ToString(formatInfo)),
					new XAttribute("X2", Vmax.ToString(formatInfo)),
					new XAttribute("Y2", Nmax.ToString(formatInfo)),
					new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
					new XAttribute("StrokeThickness", "0.5")
					)
				);

			// Left edge; with the bottom line at y = Nmax drawn before it, this closes the axes at
			// the origin (0, Nmax), since canvas y grows downward.
			canvasVN.Add(
			new XElement("Line",
				new XAttribute("X1", 0.ToString(formatInfo)),
				new XAttribute("Y1", Nmax.ToString(formatInfo)),
				new XAttribute("X2", 0.ToString(formatInfo)),
				new XAttribute("Y2", 0.ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")
				)
			);

			// Horizontal grid lines every dS from y = 0 down to Nmax - dS; the line at Nmax is the
			// bottom edge already drawn. With Nmax = 130 and dS = 5 this gives 26 lines.
			for (int i = 0; i < Nmax / dS; i++) {
				canvasVN.Add(
					new XElement("Line",
						new XAttribute("X1", 0.ToString(formatInfo)),
						new XAttribute("Y1", (dS * i).ToString(formatInfo)),
						new XAttribute("X2", Vmax.ToString(formatInfo)),
						new XAttribute("Y2", (dS * i).ToString(formatInfo)),
						new XAttribute("Stroke", this.handleBrush2.Color.ToString()),
						new XAttribute("StrokeThickness", "0.1")
						)
					);
			}

			// Starts at i = 1 because x = 0 is the left edge, and runs up to and including x =
			// Vmax, which closes the right side.
			for (int i = 1; i <= Vmax / dS; i++) {
				canvasVN.Add(
					new XElement("Line",
							new XAttribute("X1", (dS * i).ToString(formatInfo)),
							new XAttribute("Y1", 0.ToString(formatInfo)),
							new XAttribute("X2", (dS * i).ToString(formatInfo)),
							new XAttribute("Y2", Nmax.ToString(formatInfo)),
							new XAttribute("Stroke", this.handleBrush2.Color.ToString()),
							new XAttribute("StrokeThickness", "0.1")
							)
						);
			}

			// Diagramm skalieren, um Schrift skalieren zu können
			dS = dS * 4;
			// Labels are spaced every 20 kN from here on. The font size is divided by the scale so
			// the printed size stays near the base value, e.g. 12 / 2.5 = 4.8 units for diameter
			// 12. Diameter 25 keeps 6 units, which print at 6 × 0.7 = 4.2.
			textSize = (results.HSCB.Durchmesser == 25) ? 6.0 : textSize / sc;

			// Beschriftung x-Achse Canvas erstellen und einfügen
			double angle = 0;
			// Integer division sets the count: Vmax = 80 gives labels 0, 20, 40, 60 and 80, placed
			// half a text height below the bottom edge.
			for (int i = 0; i <= Vmax / dS; i++) {
				ExportText(canvasVN,
						new Point(dS * i, Nmax + textSize / 2),
						(dS * i).ToString(formatInfo),
						textSize, false,
						this.handleBrush1,
						0.1,
						null,
						angle,
						AlignmentX.Center,
						AlignmentY.Center);
			}

			// Beschriftung y-Achse in Canvas erstellen und einfügen
			for (int i = 0; i < Nmax / dS; i++) {
				// Rotated labels left of the axis, counting down from Nmax at the top. The loop
				// stops before the bottom, so with Nmax = 130 the values are 130, 110, 90, 70, 50
				// and 30.
				ExportText(canvasVN,
						new Point(-5, dS * i),
						(Nmax - dS * i).ToString(formatInfo),
						textSize, false,
						this.handleBrush1,
						0.1,
						null,
						90,
						AlignmentX.Center,
						AlignmentY.Center);
			}

			// x- und y-Achsenbeschriftung einfügen
			ExportText(canvasVN,
					new Point(Vmax / 2.0, Nmax + textSize + 2),
					"VRd,socket [kN]",
					textSize, false,
					this.handleBrush1,
					0.1,
					null,
					0,
					AlignmentX.Center,
					AlignmentY.Top);

			// Title for N, rotated and set left of the tick labels by one text height plus 2
			// units.
			ExportText(canvasVN,
					new Point(-textSize - 2, Nmax / 2.0),
					"NRd,socket [kN]",
					textSize, false,
					this.handleBrush1,
					0.1,
					null,
					90,
					AlignmentX.Center,
					AlignmentY.Top);

			// Daten der Diagrammlinien anhand Durchmesser aus Datenfile extrahieren
			Stream data = DataSetClass.GetStream("Muffen.dat");
			// The data file is read on every call; its Muffenparameter rows are matched to the
			// diameter, and their file order becomes the order of the curve points.
			XElement muffenDaten = XElement.Load(data);

			var queryMuffen =
					from el in muffenDaten.Elements("Muffenparameter")
					where (int)el.Element("Durchmesser") == results.HSCB.Durchmesser
					select el;

			// Bestimmung der Diagrammlinien
			List<XElement> queryMuffenList = queryMuffen.ToList<XElement>();
			// Without a matching row the diagram keeps frame, grid and labels but gets neither
			// curve nor load marker.
			if (!queryMuffenList.Any()) { return canvasVN; }

			// Path (Kurve) für Interaktionsdiagramm einfügen
			XElement pathLine = new XElement("Path",
			new XAttribute("StrokeThickness", 0.5),
			new XAttribute("StrokeDashArray", ""),
			new XAttribute("StrokeDashCap", "Flat"),
			new XAttribute("StrokeDashOffset", "0"),
			new XAttribute("StrokeStartLineCap", "Flat"),
			new XAttribute("StrokeEndLineCap", "Flat"),
			new XAttribute("StrokeLineJoin", "Miter"),
			new XAttribute("StrokeMiterLimit", "10"),
			new XAttribute("Stroke", this.handleBrush1.Color.ToString()));

			// Path.Data, PathGeometry, PathFigure and PathFigure.Segments nest as XAML property
			// elements and objects, forming one figure that starts at StartPoint.
			XElement pathData = new XElement("Path.Data");
			pathLine.Add(pathData);

			XElement pathGeometry = new XElement("PathGeometry");
			XElement pathFigure = new XElement("PathFigure");
			// The first row sets StartPoint. y is flipped as Nmax - N so that N = 0 lies on the
			// bottom edge, e.g. N = 30 with Nmax = 100 becomes y = 70. Values are rounded to two
			// decimals, and a missing element converts to 0.
			string pointX = Convert.ToSingle(queryMuffenList.First().Element("Querkraft_V")?.Value, formatInfo).ToString("0.00", formatInfo);
			string pointY = (Nmax - (Convert.ToSingle(queryMuffenList.First().Element("Zugkraft_N")?.Value, formatInfo))).ToString("0.00", formatInfo);
			pathFigure.Add(new XAttribute("StartPoint", pointX + "," + pointY));

			XElement pathSegments = new XElement("PathFigure.Segments");


			// Every row, the first included, becomes its own one-point PolyLineSegment. The path
			// therefore begins with a zero-length segment onto StartPoint and then joins the rows
			// in file order.
			foreach (var el in queryMuffenList) {
				XElement polyLineSegment = new XElement("PolyLineSegment");
				pointX = Convert.ToSingle(el.Element("Querkraft_V")?.Value, formatInfo).ToString("0.00", formatInfo);
				pointY = (Nmax - (Convert.ToSingle(el.Element("Zugkraft_N")?.Value, formatInfo))).ToString("0.00", formatInfo);
				polyLineSegment.Add(new XAttribute("Points", pointX + "," + pointY));
				pathSegments.Add(polyLineSegment);
			}

			// pathGeometry is attached to pathData before pathFigure is added to it.
			// XContainer.Add attaches an element that has no parent instead of copying it, so the
			// later addition still shows up in the tree.
			pathFigure.Add(pathSegments);
			pathData.Add(pathGeometry);
			pathGeometry.Add(pathFigure);
			canvasVN.Add(pathLine);

			// Nachweis anhand Interaktionskurve im Diagramm darstellen
			double vorhZugkraft_N = results.MuffenData.VorhZugkraft_N;
			// Present forces use the same kN units and the same flip of N as the curve, so the
			// marker can be read against the curve directly.
			double vorhQuerkraft_V = results.MuffenData.VorhQuerkraft_V;

			Point ptA = new Point(vorhQuerkraft_V, (Nmax - vorhZugkraft_N));
			Point ptB = new Point(vorhQuerkraft_V, (Nmax - vorhZugkraft_N));
			Point ptC = new Point(vorhQuerkraft_V, (Nmax - vorhZugkraft_N));
			Point ptD = new Point(vorhQuerkraft_V, (Nmax - vorhZugkraft_N));
			// Two diagonals form a cross around the load point; offsets of 3 / sc make each arm
			// reach 3 units after scaling. Example: V = 30, N = 40, Nmax = 100 and sc = 1 give
			// (27, 57) to (33, 63) and (27, 63) to (33, 57).
			ptA.X -= 3 / sc; ptA.Y -= 3 / sc;
			ptB.X += 3 / sc; ptB.Y += 3 / sc;
			ptC.X -= 3 / sc; ptC.Y += 3 / sc;
			ptD.X += 3 / sc; ptD.Y -= 3 / sc;

			canvasVN.Add(
				new XElement(
					"Line",
					new XAttribute("X1", ptA.X.ToString(formatInfo)),
					new XAttribute("Y1", ptA.Y.ToString(formatInfo)),
					new XAttribute("X2", ptB.X.ToString(formatInfo)),
					new XAttribute("Y2", ptB.Y.ToString(formatInfo)),
					new XAttribute("Stroke", this.handleBrush4.Color.ToString()),
					new XAttribute("StrokeThickness", "0.5")
					)
				);

			canvasVN.Add(
				new XElement(
					"Line",
					new XAttribute("X1", ptC.X.ToString(formatInfo)),
					new XAttribute("Y1", ptC.Y.ToString(formatInfo)),
					new XAttribute("X2", ptD.X.ToString(formatInfo)),
					new XAttribute("Y2", ptD.Y.ToString(formatInfo)),
					new XAttribute("Stroke", this.handleBrush4.Color.ToString()),
					new XAttribute("StrokeThickness", "0.5")
					)
				);

			// Thin guide from the N axis across to the load point at the height of N.
			canvasVN.Add(
				new XElement(
					"Line",
					new XAttribute("X1", "0.0"),
					new XAttribute("Y1", (Nmax - vorhZugkraft_N).ToString(formatInfo)),
					new XAttribute("X2", vorhQuerkraft_V.ToString(formatInfo)),
					new XAttribute("Y2", (Nmax - vorhZugkraft_N).ToString(formatInfo)),
					new XAttribute("Stroke", this.handleBrush4.Color.ToString()),
					new XAttribute("StrokeThickness", "0.1")
					)
				);

			// Thin guide from the bottom edge up to the load point at x = V.
			canvasVN.Add(
				new XElement(
					"Line",
					new XAttribute("X1", vorhQuerkraft_V.ToString(formatInfo)),
					new XAttribute("Y1", Nmax.ToString(formatInfo)),
					new XAttribute("X2", vorhQuerkraft_V.ToString(formatInfo)),
					new XAttribute("Y2", (Nmax - vorhZugkraft_N).ToString(formatInfo)),
					new XAttribute("Stroke", this.handleBrush4.Color.ToString()),
					new XAttribute("StrokeThickness", "0.1")
					)
				);
		
			return canvasVN;
			}

		/// <summary>
		/// Returns a 220 by 220 canvas. It shows the plate outline when pp is set, the Bc by Hc
		/// rectangle centred in it when fp is set, the centroid axes and the holes. Hole positions
		/// in anchorPts and nailPts are relative to the plate centre, and everything is drawn in
		/// plate units under one ScaleTransform.
		/// </summary>
		private XElement ExportPlateHolePattern(List<System.Windows.Point> anchorPts, List<System.Windows.Point> nailPts, double dLoch, double Bc, double Hc, double Bp, double Hp, double EO, double EU, bool pp = true, bool fp = true) {
			// Anker - und Nagelpositionen für Exportansichten

			// Standardausdruck für den Dezimentrenner definieren
			NumberFormatInfo formatInfo = new NumberFormatInfo();
			formatInfo.NumberDecimalSeparator = ".";

			// Abstände der Fahnen zum Plattenrand
			double fahnenabstand_x = (Bp - Bc) / 2;
			// Half the size difference centres the Bc by Hc rectangle in the Bp by Hp plate, e.g.
			// Bp = 300 and Bc = 200 give an offset of 50.
			double fahnenabstand_y = (Hp - Hc) / 2;

			// Tatsächliche Ausdehnung der Platte
			int x = pp ? (int)Bp : (int)Bc;
			// The extent for scaling is the plate when pp is set, else the inner rectangle,
			// truncated to whole units. The drawing itself is placed by Bp and Hp in both cases.
			int y = pp ? (int)Hp : (int)Hc;

			// Ausdehnung Platte mit Text skalieren
			double textSize = 8;
			double dimWidth = 0.5;
			// One text height is reserved across and two down for labels, and the smaller ratio
			// wins so both directions fit. Example: x = 300 and y = 200 give min(220 / 308, 220 /
			// 216) = 0.714, which is floored to one decimal as 0.7 and written as 0.70.
			double scaleFactor = Math.Min(220.0 / (x + textSize), 220.0 / (y + textSize * 2));
			scaleFactor = Math.Floor(scaleFactor * 10) / 10;

			// Canvas für Lochbildanzeige initialisieren
			XElement canvasLB = new XElement("Canvas",
				new XAttribute("Width", "220"),
				new XAttribute("Height", "220"),
				new XAttribute("Margin", "0,0,0,0"));

			// Skalierung über ScaleTransform
			XElement canvasLayout = new XElement("ScaleTransform",
			new XAttribute("ScaleX", scaleFactor.ToString("F2" , formatInfo)),
			new XAttribute("ScaleY", scaleFactor.ToString("F2" , formatInfo)));
			canvasLB.Add(new XElement(canvasLB.Name + ".LayoutTransform", canvasLayout));

			// Linien für Bauteilrand ergänzen
			if (pp) {
				// Plate outline, clockwise from the top-left corner at the origin.
				canvasLB.Add(
				new XElement("Line",
				new XAttribute("X1", 0.ToString(formatInfo)),
				new XAttribute("Y1", 0.ToString(formatInfo)),
				new XAttribute("X2", Bp.ToString(formatInfo)),
				new XAttribute("Y2", 0.ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")));
				canvasLB.Add(
				new XElement("Line",
				new XAttribute("X1", Bp.ToString(formatInfo)),
				new XAttribute("Y1", 0.ToString(formatInfo)),
				new XAttribute("X2", Bp.ToString(formatInfo)),
				new XAttribute("Y2", Hp.ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")));
				canvasLB.Add(
				new XElement("Line",
				new XAttribute("X1", Bp.ToString(formatInfo)),
				new XAttribute("Y1", Hp.ToString(formatInfo)),
				new XAttribute("X2", 0.ToString(formatInfo)),
				new XAttribute("Y2", Hp.ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")));
				canvasLB.Add(
				new XElement("Line",
				new XAttribute("X1", 0.ToString(formatInfo)),
				new XAttribute("Y1", Hp.ToString(formatInfo)),
				new XAttribute("X2", 0.ToString(formatInfo)),
				new XAttribute("Y2", 0.ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")));
			}

			// Fahnen im Diagramm darstellen
			if (fp) {
				// Inner rectangle, clockwise from its top-left corner at (fahnenabstand_x,
				// fahnenabstand_y).
				canvasLB.Add(
				new XElement("Line",
				new XAttribute("X1", fahnenabstand_x.ToString(formatInfo)),
				new XAttribute("Y1", fahnenabstand_y.ToString(formatInfo)),
				new XAttribute("X2", (Bc + fahnenabstand_x ).ToString(formatInfo)),
				new XAttribute("Y2", (fahnenabstand_y ).ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")));
				canvasLB.Add(
				new XElement("Line",
				new XAttribute("X1", (Bc + fahnenabstand_x ).ToString(formatInfo)),
				new XAttribute("Y1", (fahnenabstand_y ).ToString(formatInfo)),
				new XAttribute("X2", (Bc + fahnenabstand_x ).ToString(formatInfo)),
				new XAttribute("Y2", (Hc + fahnenabstand_y ).ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")));
				canvasLB.Add(
				new XElement("Line",
				new XAttribute("X1", (Bc + fahnenabstand_x ).ToString(formatInfo)),
				new XAttribute("Y1", (Hc + fahnenabstand_y ).ToString(formatInfo)),
				new XAttribute("X2", (fahnenabstand_x ).ToString(formatInfo)),
				new XAttribute("Y2", (Hc + fahnenabstand_y ).ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")));
				canvasLB.Add(
				new XElement("Line",
				new XAttribute("X1", (fahnenabstand_x ).ToString(formatInfo)),
				new XAttribute("Y1", (Hc + fahnenabstand_y ).ToString(formatInfo)),
				new XAttribute("X2", (fahnenabstand_x ).ToString(formatInfo)),
				new XAttribute("Y2", (fahnenabstand_y ).ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")));
			}

			// Linien für Schwerpunktlage ergänzen
			canvasLB.Add(
				new XElement("Line",
				new XAttribute("X1", (Bp / 2).ToString(formatInfo)),
				new XAttribute("Y1", (Hp / 2).ToString(formatInfo)),
				new XAttribute("X2", (Bp / 2 + 50).ToString(formatInfo)),
				new XAttribute("Y2", (Hp / 2).ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")));
			// The letter sits 5 units past the end of the 50-unit X axis drawn from the plate
			// centre. The Y axis below points down because canvas y grows downward.
			ExportText(canvasLB,
					new Point(Bp / 2 + 55, Hp / 2 ),
					"X",
					textSize, false,
					this.handleBrush1,
					dimWidth,
					null,
					0,
					AlignmentX.Left,
					AlignmentY.Center);

			canvasLB.Add(
				new XElement("Line",
				new XAttribute("X1", (Bp / 2).ToString(formatInfo)),
				new XAttribute("Y1", (Hp / 2).ToString(formatInfo)),
				new XAttribute("X2", (Bp / 2).ToString(formatInfo)),
				new XAttribute("Y2", (Hp / 2 + 50).ToString(formatInfo)),
				new XAttribute("Stroke", this.handleBrush1.Color.ToString()),
				new XAttribute("StrokeThickness", "0.5")));

			ExportText(canvasLB, new Point(Bp / 2, Hp / 2 + 55),
					"Y",
					textSize, false,
					this.handleBrush1,
					dimWidth, null,
					0,
					AlignmentX.Center,
					AlignmentY.Top);

			// Löcher für Anker ergänzen
			for (int i = 0; i < anchorPts.Count; i++) {
				// Anchor offsets are shifted by half the plate size to move the origin from the
				// centre to the top-left corner. Each hole has diameter dLoch and is numbered from
				// 1 in list order, with the number placed dLoch / 2 + 2 units below the point.
				double dx = ((anchorPts[i].X) + Bp / 2);
				double dy = ((anchorPts[i].Y) + Hp / 2);
				exportEllipse(canvasLB, this.handleBrush1, "0.5", "", dx, dy, dLoch, dLoch);
				ExportText(canvasLB,
						new Point(dx, dy + dLoch / 2 + 2),
						string.Format("{0}", i + 1),
						textSize, false,
						this.handleBrush1,
						dimWidth,
						null,
						0,
						AlignmentX.Center,
						AlignmentY.Top);
			}

			// Löcher für Nageln ergänzen
			for (int i = 0; i < nailPts.Count; i++) {
				// Nail holes use the same shift but a fixed size of 3 units and get no numbers.
				double dx = ((nailPts[i].X) + Bp / 2);
				double dy = ((nailPts[i].Y) + Hp / 2);
				exportEllipse(canvasLB, this.handleBrush1, "0.5", "", dx, dy, 3, 3);
			}

			return canvasLB;
		}
	}
}
