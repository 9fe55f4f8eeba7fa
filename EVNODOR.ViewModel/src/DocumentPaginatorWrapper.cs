/*
 * Decorates the pages of another DocumentPaginator. GetPage takes the inner page and, when the
 * position's results failed, lays a diagonal warning watermark under it. It then draws one of two
 * frames filled from the project and position: a manufacturing-drawing title block when frameMode
 * is 1, otherwise the Meldator report header and foot. Finally it scales the original visual
 * inside that frame and shifts the whole page by the margins; the constructor shrinks the inner
 * paginator's page size by the margins, and count, size and source pass through to it.
 * PageRangeDocumentPaginator exposes a 1-based page range of another paginator as a 0-based run of
 * pages.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System;
using System.Windows.Controls;
using EVNODOR.Contracts;
using EVNODOR.Services;
using HDFrame;
using EVNODOR.ViewModel.Resources;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// Each page handed out is rebuilt rather than passed through: GetPage stacks a watermark, a
    /// frame and the inner page's visual into one ContainerVisual and reports it at the full
    /// m_PageSize, while text layout itself stays with the inner paginator.
    /// </summary>
    public class DocumentPaginatorWrapper : DocumentPaginator
    { 
        /// <summary>
        /// Full output page size; the inner paginator gets this size minus the margins, and each
        /// decorated page is reported at this size.
        /// </summary>
        private Size m_PageSize;
        /// <summary>
        /// Margin per side, Width for left and right and Height for top and bottom; it is doubled
        /// when shrinking the inner page size, offsets the page boxes in Move and drives the final
        /// translation in GetPage.
        /// </summary>
        private Size m_Margin;
        private DocumentPaginator m_Paginator;
        /// <summary>
        /// Created on the first frame draw and reused by both frame methods for all later pages of
        /// this instance.
        /// </summary>
        private Typeface m_Typeface = null;
        /// <summary>
        /// Supplies the name shown in both frames and the result sets checked for the watermark.
        /// </summary>
        private IPosition position;
        private IStructureProject project;
        /// <summary>
        /// Prefix, suffix and start number affect only the Meldator frame's page number, and only
        /// together; see the page-number step there.
        /// </summary>
        private string m_prefix = "";
        private string m_suffix = "";
        private string m_address = "";
        private int m_startPageNr = 0;
        /// <summary>
        /// When false, GetPage reads none of the position's results and adds no watermark.
        /// </summary>
        private bool watermaker = true;
        /// <summary>
        /// 1 selects the manufacturing-drawing frame; every other value falls to the Meldator frame
        /// in GetPage.
        /// </summary>
        private int frameMode = 0;
        /// <summary>
        /// Display scale read once per instance from a fresh Button and passed to every
        /// FormattedText, so text is measured for that DPI.
        /// </summary>
        private double pixelperdip = VisualTreeHelper.GetDpi(new Button()).PixelsPerDip;
        /// <summary>
        /// Text for the manufacturing frame's item cell; that frame may shorten it in place, so the
        /// shortened value persists for later pages.
        /// </summary>
        string itemName = "";

        public DocumentPaginatorWrapper(DocumentPaginator paginator, Size pageSize, Size margin, IPosition Position, int startPageNr = 0,
                                        string prefix = "", string suffix = "", string address = "", bool addwatermaker = true,int frame = 0, string sBez = "")
        {
            m_PageSize = pageSize;
            m_Margin = margin;
            m_Paginator = paginator;
            position = Position;
            // The project is looked up from the data element service's root when the wrapper is
            // built, not passed in; both frames read its number, BP lines and addresses from it.
            project = ApplicationServices.getService<IDataElementService>().Root.Project;
            m_prefix = prefix;
            m_suffix = suffix;
            m_address = address;
            m_startPageNr = startPageNr;
            watermaker = addwatermaker;
            frameMode = frame;
            itemName = sBez;

            // Lays the content out inside the margins: a 794 x 1123 page with a 40 x 40 margin
            // gives the inner paginator 714 x 1043. Setting PageSize on this wrapper later writes
            // straight to the inner paginator and replaces this reduced size.
            m_Paginator.PageSize = new Size(m_PageSize.Width - margin.Width * 2, m_PageSize.Height - margin.Height * 2);
        }

        /// <summary>
        /// Shifts a page box by one margin in each direction so it matches the content's place on
        /// the full page; (0, 0, 714, 1043) with margin 40 x 40 becomes (40, 40, 714, 1043).
        /// </summary>
        private Rect Move(Rect rect)
        {
            // Rect.Empty carries negative-infinite width and height, which the Rect constructor
            // rejects, so it is returned as is.
            if (rect.IsEmpty)
            {
                return rect;
            }
            else
            {
                return new Rect(rect.Left + m_Margin.Width, rect.Top + m_Margin.Height, rect.Width, rect.Height);
            }
        }

        /// <summary>
        /// Draws the message in 48-point red Arial at alpha 0.3, centred on the width x height area
        /// and rotated to lie along its diagonal.
        /// </summary>
        private Visual CreateWatermark(double width, double height, string message)
        {

            DrawingVisual drawingVisual = new DrawingVisual();
            double diagonalLength;
            double halfWidth;
            double halfHeight;

            double angleSine;
            double angleCosine;
            double offsetX;
            double offsetY;
            double w;
            double y;
            Transform rotatetransform;

            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
               
                FormattedText formattedText = new FormattedText(message,System.Globalization.CultureInfo.CurrentCulture,FlowDirection.LeftToRight,new Typeface("Arial"),48,new SolidColorBrush(Color.FromScRgb(0.3f, 1, 0, 0)),pixelperdip);
                // The rotation angle is that of the area's diagonal: for 600 x 800 the diagonal is
                // 1000, giving sine 0.8 and cosine 0.6.
                diagonalLength = Math.Sqrt(width * width + height * height);
                halfWidth = width / 2;
                halfHeight = height / 2;

                angleSine = height / diagonalLength;
                angleCosine = width / diagonalLength;
                offsetX = halfWidth * (1 - angleCosine) + halfHeight * angleSine;
                offsetY = -(halfWidth * angleSine);
                // With M12 set to minus the sine, moving right along x also moves up, so the text
                // rises from lower left to upper right.
                rotatetransform = new MatrixTransform(angleCosine, -angleSine, angleSine, angleCosine, offsetY, offsetX);
                drawingContext.PushTransform(rotatetransform);

                // Centres the text in unrotated coordinates; the pushed transform then turns it,
                // and Pop ends the rotation before the context closes.
                w = (width - formattedText.Width) / 2;
                y = (height - formattedText.Height) / 2;
                drawingContext.DrawText(formattedText, new Point(w, y));
                drawingContext.Pop();

            }
            return drawingVisual;
        }

        //Zeichnet eine Meldator Seite
        private Visual DrawPageFrame_Meldator(DocumentPage page, int pageNumber)
        {

            // Builds the report frame as its own visual: a header band along the top with logo,
            // site, project, position and page cells, a foot band along the bottom with logo,
            // author, version and date, and a rotated company line on the left.
            DrawingVisual drawingVisual = new DrawingVisual();

            // Column widths and row heights in device-independent units; head1 is the logo column,
            // head4 the right-hand info block, head2 and head5 the foot's left and right cells.
            // head3 is replaced below by the remaining middle width.
            int meldator_head1 = 130;
            int meldator_head2 = 130;
            int meldator_head3 = 150;
            int meldator_head4 = 210;
            int meldator_head5 = 120;

            int meldator_head_row = 70;
            int meldator_foot_row = 35;

            int fontoffset = 2;

            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                // One thin black pen serves the outline and every divider.
                Pen m_Pen = new Pen(new SolidColorBrush(Colors.Black), 0.4);
                Rect box = page.ContentBox;
                // The frame is drawn one margin width narrower than the content box, and every
                // column position below is measured from this reduced box.
                box.Width -= m_Margin.Width;

                //DRAW PAGE FRAME
                drawingContext.DrawRectangle(null, m_Pen, box);

                //Head Line
                Point start = new Point(box.Left, box.Top + meldator_head_row);
                Point end = new Point(box.Right, box.Top + meldator_head_row);
                drawingContext.DrawLine(m_Pen, start, end);

                //Vertical Line 1
                start.X = start.X + meldator_head1;
                // From the top edge down to the header line, 130 from the left, closing the logo
                // column.
                start.Y = box.Top;
                end.X = start.X;
                drawingContext.DrawLine(m_Pen, start, end);

                //Vertical Line 2
                meldator_head3 = (int)box.Width - meldator_head4 - meldator_head1;
                start.X = start.X + meldator_head3;
                end.X = start.X;
                drawingContext.DrawLine(m_Pen, start, end);

                //Horizontal Line
                start.Y = start.Y + meldator_head_row / 2;
                end.X = end.X + meldator_head4;
                end.Y = start.Y;
                drawingContext.DrawLine(m_Pen, start, end);

                //Vertical Line 3
                start.X = start.X + 2 * meldator_head4 / 3;
                start.Y = box.Top;
                end.X = start.X;
                drawingContext.DrawLine(m_Pen, start, end);
                

                //SET  FOOT
                start.X = box.Left;
                start.Y = box.Top + box.Height - meldator_foot_row;
                end.X = start.X + box.Width;
                end.Y = start.Y;

                //Horizontal Line
                drawingContext.DrawLine(m_Pen, start, end);

                //Vertical Line 1
                start.X = start.X + box.Width - meldator_head5;
                end.X = start.X;
                end.Y = start.Y + meldator_foot_row;
                drawingContext.DrawLine(m_Pen, start, end);

                //Vertical Line 2
                start.X = box.Left + meldator_head2;
                end.X = start.X;
                end.Y = start.Y + meldator_foot_row;
                drawingContext.DrawLine(m_Pen, start, end);

                // Shared through the field, so whichever frame draws first creates the typeface.
                if (m_Typeface == null)
                {
                    m_Typeface = new Typeface("Arial");
                }

                //DO  HEADLINE  
                FormattedText formattedText = new FormattedText(GeneralResource.Page, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);

                formattedText.TextAlignment = TextAlignment.Left;
                // Header text rows sit at quarter steps of the row height; because
                // meldator_head_row is an int, /4 gives 17 and /2 gives 35, while * 0.75 gives
                // 52.5. meldator_head4 / 3 is 70, the page cell's left edge measured from the
                // right.
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head4 / 3 + fontoffset, box.Top + 1));

                //Seitenzahl
                string pageNr = (pageNumber + 1).ToString();
                if (m_prefix != "" || m_suffix != "")
                {
                    if (m_startPageNr == 1)
                    {
                        pageNr = m_prefix + (pageNumber + m_startPageNr).ToString() + this.m_suffix;
                    }
                }

                formattedText = new FormattedText(pageNr, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);
                formattedText.TextAlignment = TextAlignment.Left;
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head4 / 3 + fontoffset, box.Top + meldator_head_row / 4 + 1));

                //Position
                formattedText = new FormattedText(GeneralResource.Pos, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head4 + fontoffset, box.Top + meldator_head_row / 2 + 1));

                formattedText = new FormattedText(position.Name, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head4 + fontoffset, box.Top + meldator_head_row * 0.75 + 1));

                //Projectnumber
                formattedText = new FormattedText(GeneralResource.PrjNr, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head4 + fontoffset, box.Top + 1));

                formattedText = new FormattedText(project.PrNr, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head4 + fontoffset, box.Top + meldator_head_row / 4 + 1));

                //HEAD LOGO
                ImageSource image = new BitmapImage(new Uri("pack://application:,,,/EVNODOR.Windows;component/Images/Meldator_head.png"));
                // The logo is inset 10 units from each side of the logo column, 4 below the top
                // and 52 units high.
                drawingContext.DrawImage(image, new Rect(box.Left + 10, box.Top + 4, meldator_head1 - 20, meldator_head_row - 18));

                //worksite
                formattedText = new FormattedText(GeneralResource.Construct, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head1 + fontoffset, box.Top + 1.0));

                formattedText = new FormattedText(project.get_BP((byte)0), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head1 + meldator_head3 / 2, box.Top + meldator_head_row / 4 + 1.0));

                formattedText = new FormattedText(project.get_BP((byte)1), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head1 + meldator_head3 / 2, box.Top + meldator_head_row / 2 + 1.0));

                formattedText = new FormattedText(project.get_BP((byte)2), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head1 + meldator_head3 / 2, box.Top + meldator_head_row * 0.75 + 1.0));

                formattedText.TextAlignment = TextAlignment.Left;

                //DrawPageFrame - HEAD END


                //DrawPageFrame - FOOT

                //get copyright version
                string ver = ((System.Reflection.AssemblyDescriptionAttribute)(System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false))[0]).Description;
                string copyright = ((System.Reflection.AssemblyTitleAttribute)System.Reflection.Assembly.GetEntryAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false)[0]).Title;
                ImageSource imageF;

                //date
                string datumsstring = "{0}";

                // The format passes today's date through unchanged, in the current culture's short
                // date form.
                string date = string.Format(datumsstring, DateTime.Now.Date.ToShortDateString());

                formattedText = new FormattedText(copyright + " " + ver, System.Globalization.CultureInfo.CurrentCulture,
                   FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                   pixelperdip);
                // Title and version fill the upper half of the right foot cell, the date its lower
                // half.
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head5 + fontoffset, box.Bottom - meldator_foot_row + 1d));

                formattedText = new FormattedText(date, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head5 + fontoffset, box.Bottom - meldator_foot_row / 2 + 1d));

                imageF = new BitmapImage(new Uri("pack://application:,,,/EVNODOR.Windows;component/Images/Meldator_foot.png"));
                drawingContext.DrawImage(imageF, new Rect(box.Left + 5d, box.Bottom - meldator_foot_row + 2, meldator_head2 - 10, meldator_foot_row - 4));

                //author
                formattedText = new FormattedText(GeneralResource.Author + ": ", System.Globalization.CultureInfo.CurrentCulture,
                  FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                  pixelperdip);
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head2 + fontoffset, box.Bottom - meldator_foot_row + 1d));
                // Width of the author label, so both address lines start just right of it plus one
                // extra font offset.
                double X2 = formattedText.Width;

                formattedText = new FormattedText(project.get_Adr((byte)0), System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                pixelperdip);
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head2 + fontoffset + fontoffset + X2, box.Bottom - meldator_foot_row + 1));

                formattedText = new FormattedText(project.get_Adr((byte)1), System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                pixelperdip);
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head2 + fontoffset + fontoffset + X2, box.Bottom - meldator_foot_row / 2d + 1d));

                //date
                formattedText = new FormattedText(date, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                pixelperdip);
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head5 + fontoffset, box.Bottom - meldator_foot_row / 2 + 1d));

                //side
                string sAddressRight = m_address + " " + GeneralResource.MeldatorCompany;
                formattedText = new FormattedText(sAddressRight, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 10, Brushes.Black,
                pixelperdip);
                start.X = box.Left - 12;
                start.Y = box.Top + box.Height - meldator_foot_row;
                // Rotating -90 degrees about a point 12 units left of the frame at the foot line
                // makes the text read bottom to top up the left edge, starting at the top of the
                // foot band.
                RotateTransform rotate = new RotateTransform(-90, box.Left - 12, box.Top + box.Height - meldator_foot_row);
                drawingContext.PushTransform(rotate);
                drawingContext.DrawText(formattedText, new Point(box.Left - 12, box.Bottom - meldator_foot_row + 1));
            }

            return drawingVisual;
        }


        //Zeichnet eine ManufacturPosition
        private Visual DrawPageFrame_ManufactoryDrawing(DocumentPage page, int pageNumber)
        {

            // Builds the manufacturing-drawing frame: an outline with a 90-high title block along
            // the bottom. The block has a logo column on the left, a middle column for site lines
            // and the drawing number, and a 240-wide right block of three 18-high rows above an
            // item cell; a rotated company line runs up the left.
            DrawingVisual drawingVisual = new DrawingVisual();

            int meldator_head1 = 130;
           
            int meldator_head1Man = 240;
            int meldator_head2Man = 60;
            // Middle column width, taken from the full content width: 700 - 240 - 130 = 330. Site
            // text and drawing number are centred in it.
            int meldator_head3 = (int)page.ContentBox.Width - meldator_head1Man - meldator_head1;

            
            int meldator_head_row = 90;
            int meldator_foot_row = 18;

            int fontoffset = 2;
            // Top edge of the title block, the content box bottom minus 90; every line and text
            // row below is placed from it.
            double height = page.ContentBox.Top + page.ContentBox.Height - meldator_head_row;

            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                Pen m_Pen = new Pen(new SolidColorBrush(Colors.Black), 0.4);
                Rect box = page.ContentBox;
                box.Width -= m_Margin.Width;

                //DRAW PAGE FRAME
                drawingContext.DrawRectangle(null, m_Pen, box);

                Point start = new Point(box.Left, box.Top) ;
                Point end = new Point(box.Right, box.Bottom) ;

                //TEXT-FRAME

                //Topline
                start.X = box.Left;
                start.Y = height;
                end.X = start.X + box.Width;
                end.Y = start.Y;
                drawingContext.DrawLine(m_Pen, start, end);

                //Vertical Line 1
                start.X = start.X + box.Width - meldator_head1Man;
                end.X = start.X;
                end.Y = start.Y + meldator_head_row;
                drawingContext.DrawLine(m_Pen, start, end);

                //Horizontal Line
                start.Y = start.Y + meldator_foot_row;
                end.X = box.Left + box.Width;
                end.Y = start.Y;
                drawingContext.DrawLine(m_Pen, start, end);

                //Horizontal Line
                start.Y = start.Y + meldator_foot_row;
                end.Y = start.Y;
                drawingContext.DrawLine(m_Pen, start, end);

                //Vertical Line 2
                start.X = box.Left + meldator_head1;
                end.X = start.X;
                end.Y = start.Y + 2 * meldator_foot_row;
                drawingContext.DrawLine(m_Pen, start, end);


                // Columns of 60 from the right: this line at 180 spans all three rows, the next
                // two at 120 and 60 only the first row, giving it Date label, date, Page label and
                // page number cells.
                start.X = box.Left + box.Width - 3 * meldator_head2Man;
                start.Y = height;
                end.X = start.X;
                end.Y = start.Y + 3 * meldator_foot_row;
                drawingContext.DrawLine(m_Pen, start, end);

                start.X = start.X + meldator_head2Man;
                end.X = start.X;
                end.Y = start.Y + meldator_foot_row;
                drawingContext.DrawLine(m_Pen, start, end);

                start.X = start.X + meldator_head2Man;
                end.X = start.X;
                drawingContext.DrawLine(m_Pen, start, end);

                // The left column's divider, 130 from the left, over the full title block height;
                // it overlaps the shorter stretch drawn above.
                start.X = box.Left + meldator_head1;
                end.X = start.X;
                end.Y = start.Y + meldator_head_row;
                drawingContext.DrawLine(m_Pen, start, end);


                if (m_Typeface == null)
                {
                    m_Typeface = new Typeface("Arial");
                }

                //DO  HEADLINE  
                FormattedText formattedText;

                formattedText = new FormattedText(GeneralResource.Page, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);

                formattedText.TextAlignment = TextAlignment.Center;
                // Centre alignment makes the given x the text's centre: Right - 90 is the middle
                // of the Page label cell, and Right - 30 that of the number cell.
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head2Man * 1.5, height + 1));

                //Seitenzahl
                string strPageNumber = (pageNumber + 1).ToString();

                // Unlike the Meldator frame, this page number ignores prefix, suffix and start
                // number and is always pageNumber + 1.
                formattedText = new FormattedText(strPageNumber, System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head2Man * 0.5, height + 1));

                //Date
                formattedText = new FormattedText("Date", System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                    pixelperdip);
                formattedText.TextAlignment = TextAlignment.Left;
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head2Man * 4 + fontoffset, height + 1));

                string datumsstring = "{0}";

                //current system date
                string date = string.Format(datumsstring, DateTime.Now.Date.ToShortDateString());

                formattedText = new FormattedText(date, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head2Man * 2.5, height + 1));

                //author
                formattedText = new FormattedText(GeneralResource.Author + ": ", System.Globalization.CultureInfo.CurrentCulture,
                  FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                  pixelperdip);
                formattedText.TextAlignment = TextAlignment.Left;
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head2Man * 4 + fontoffset, height + meldator_foot_row + 1));

                formattedText = new FormattedText(project.get_Adr((byte)0), System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                pixelperdip);
                formattedText.TextAlignment = TextAlignment.Left;
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head2Man * 3 + fontoffset, height + meldator_foot_row + 1));

                //projectnumber
                formattedText = new FormattedText(GeneralResource.PrjNr, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                pixelperdip);
                formattedText.TextAlignment = TextAlignment.Left;
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head2Man * 4 + fontoffset, height + meldator_foot_row * 2 + 1));

                formattedText = new FormattedText(project.PrNr, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                pixelperdip);
                formattedText.TextAlignment = TextAlignment.Left;
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head2Man * 3 + fontoffset, height + meldator_foot_row * 2 + 1));

                formattedText = new FormattedText(project.get_BP((byte)0), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head1 + meldator_head3 / 2, height + 1));

                formattedText = new FormattedText(project.get_BP((byte)1), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head1 + meldator_head3 / 2, height + meldator_foot_row + 1));

                formattedText = new FormattedText(project.get_BP((byte)2), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black, pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head1 + meldator_head3 / 2, height + meldator_foot_row * 2 + 1));

                // Drawing number at 16 points, centred in the middle column below the three rows;
                // project 1234 and position A1 would give Z-Nr: P-1234-A1.
                string sPosition = string.Format("Z-Nr: P-{0}-{1}",project.PrNr,position.Name);
                formattedText = new FormattedText(sPosition, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 16, Brushes.Black,
                pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Left + meldator_head1 + meldator_head3 / 2, height + meldator_foot_row * 3 + 10));

                // Substring(10) drops the first ten characters, so EVNODOR-B P-SK 200 becomes P-SK
                // 200. That no longer contains the full marker, so later pages leave the stored
                // itemName alone; the marker itself is drawn above the item name in the
                // bottom-right cell.
                if (itemName.Contains("EVNODOR-B P-SK")) itemName = itemName.Substring(10);
                formattedText = new FormattedText("EVNODOR-B P-SK", System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head2Man * 2, height + meldator_foot_row * 3 + fontoffset));

                formattedText = new FormattedText(itemName, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 12, Brushes.Black,
                pixelperdip);
                formattedText.TextAlignment = TextAlignment.Center;
                drawingContext.DrawText(formattedText, new Point(box.Right - meldator_head2Man * 2, height + meldator_foot_row * 3 + 16));
               

                //HEAD LOGO
                ImageSource image = new BitmapImage(new Uri("pack://application:,,,/EVNODOR.Windows;component/Images/Meldator_head.png"));
                // The logo sits in the left column of the title block, 10 below its top and 60
                // high.
                drawingContext.DrawImage(image, new Rect(box.Left , box.Bottom - meldator_head_row + 10, meldator_head1 , meldator_head_row - 30));

                //Side - REVERSE
                formattedText = new FormattedText(GeneralResource.MeldatorCompany, System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight, m_Typeface, 10, Brushes.Black,
                pixelperdip);
                formattedText.TextAlignment = TextAlignment.Left;
                start.X = box.Left - 12;
                start.Y = box.Top + box.Height - meldator_head_row;
                // Same rotation as the Meldator side text, but pivoting at the top of the title
                // block, so the company line runs up the left edge from there.
                RotateTransform rotate = new RotateTransform(-90, box.Left - 12, box.Top + box.Height - meldator_head_row);
                drawingContext.PushTransform(rotate);
                drawingContext.DrawText(formattedText, new Point(box.Left - 12, box.Bottom - meldator_head_row + 1));
            }

            return drawingVisual;
        }

        /// <summary>
        /// Children are added in the order watermark, frame, scaled original; later children draw
        /// over earlier ones, so the content lies on top of the watermark and frame.
        /// </summary>
        public override DocumentPage GetPage(int pageNumber)
        {
            // Get the Visual of the current page
            DocumentPage pageOrig = m_Paginator.GetPage(pageNumber);
          
            // A new ContainerVisual is needed
            ContainerVisual cVisual = new ContainerVisual();

            //WatermarkToFail
            if (watermaker)
            {
                // Read only when watermarks are on; it decides which result set counts.
                EApplicationTyp appTyp = position.ConstructiveSpec.ApplicationTyp;

                // Horizontal and corner types are marked when their results failed or BL_vorh is
                // below BL_min.
                if (position.Results.IsFailed || position.Results.VHSCCS.BL_vorh < position.Results.VHSCCS.BL_min)
                {
                    switch (appTyp)
                    {
                        case EApplicationTyp.Horizontal:
                        case EApplicationTyp.Corner:
                        case EApplicationTyp.CornerParallel:
                        {
                            var wmVisual = CreateWatermark(pageOrig.ContentBox.Width, pageOrig.ContentBox.Height, GeneralResource.NotAllSingleProofsAreSuccessful);
                            cVisual.Children.Add(wmVisual);
                            break;
                        }
                    }
                }

                // && binds tighter than ||, so this is three pairs: Point or Line with failed HSCB
                // results, or Angle with failed HSCC results. The two checks cover disjoint
                // application types, so a page gets at most one watermark.
                if (position.ResultsHSCB.IsFailed && appTyp == EApplicationTyp.Point || position.ResultsHSCB.IsFailed && appTyp == EApplicationTyp.Line ||
                    position.ResultsHSCC.IsFailed && appTyp == EApplicationTyp.Angle)
                {
                    var wmVisual = CreateWatermark(pageOrig.ContentBox.Width, pageOrig.ContentBox.Height, GeneralResource.NotAllSingleProofsAreSuccessful);
                    cVisual.Children.Add(wmVisual);
                }
            }

            //Frame            
            switch (frameMode)
            {
               case 1:
                  //Manufacturingdrawingframe
                  cVisual.Children.Add(DrawPageFrame_ManufactoryDrawing(pageOrig, pageNumber));
                  break;

                default:
                {
                    //Leviatframe
                    cVisual.Children.Add(DrawPageFrame_Meldator(pageOrig, pageNumber));
                    break;
                }
            }

            //Set up ContainerVisual for original Visual
            ContainerVisual cVisualOrg = new ContainerVisual();
            cVisualOrg.Children.Add(pageOrig.Visual);
            //frame - margin
            cVisualOrg.Transform = new MatrixTransform(0.9, 0, 0, 0.88, 0.05 * pageOrig.ContentBox.Width, 0.07 * pageOrig.ContentBox.Height + 10);
           
            //frame- margin
            if (frameMode == 1)
            {
                // The manufacturing frame's title block is at the bottom, so the content is scaled
                // 90% both ways with no downward shift; this replaces the transform set just
                // above.
                cVisualOrg.Transform = new MatrixTransform(0.9, 0, 0, 0.9, 0.05 * pageOrig.ContentBox.Width, 0);
            }

            cVisual.Children.Add(cVisualOrg);
            
            // Set/Translate PrintParameter
            cVisual.Transform = new TranslateTransform(m_Margin.Width * 2.5, m_Margin.Height);

            // Create here the new page
            DocumentPage newPage = new DocumentPage(cVisual, m_PageSize, Move(pageOrig.BleedBox), Move(pageOrig.ContentBox));

            return newPage;
        }

        public override bool IsPageCountValid
        {
            // Count and validity come straight from the inner paginator, so they reflect its
            // layout at the reduced page size.
            get { return m_Paginator.IsPageCountValid; }
        }

        public override int PageCount
        {
            get { return m_Paginator.PageCount;}
        }

        public override Size PageSize
        {
            get { return m_Paginator.PageSize; }
            set { m_Paginator.PageSize=value; }
        }
        
        public override IDocumentPaginatorSource Source
        {
            get {return m_Paginator.Source; }
        }
    }





    /// <summary> 
    /// Paginierung der darzustellenden Bereichsschleife für Reports
    /// </summary>
    public class PageRangeDocumentPaginator : DocumentPaginator
    {
        /// <summary>
        /// 0-based, inclusive bounds into the inner paginator.
        /// </summary>
        private int _startIndex;
        private int _endIndex;
        private DocumentPaginator _paginator;

        // Constructor
        public PageRangeDocumentPaginator(DocumentPaginator paginator, PageRange pageRange)
        {
            // Converts the 1-based, inclusive PageRange to 0-based indexes. The end is clamped
            // once, against the inner page count read here, so a range of 3 to 10 over 5 pages
            // gives start 2 and end 4.
            _startIndex = pageRange.PageFrom - 1;
            _endIndex = pageRange.PageTo - 1;
            _paginator = paginator;
            _endIndex = Math.Min(_endIndex, _paginator.PageCount - 1);
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            // Index 0 of this paginator is inner page _startIndex.
            return _paginator.GetPage(pageNumber + _startIndex);
        }

        public override bool IsPageCountValid
        {
            // Reported as final without asking the inner paginator, since the end bound was fixed
            // at construction.
            get { return true; }
        }

        public override int PageCount
        {
            get
            {
                // Empty when the start lies past the inner document or after the end, as with a
                // range of 7 to 10 over 5 pages; otherwise the inclusive count, 4 - 2 + 1 = 3 for
                // the 3 to 10 example.
                if (_startIndex > _paginator.PageCount - 1)
                    return 0;
                else if (_startIndex > _endIndex)
                    return 0;
                else
                    return _endIndex - _startIndex + 1;
            }
        }

        public override Size PageSize
        {
            get { return _paginator.PageSize; }
            set { _paginator.PageSize = value; }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return _paginator.Source; }
        }
    }
}
