// Stand-in for the vendor's HDFrame framework, written from its callers.
// The vendor's PDF preview is replaced by a plain window that names the file and can open it in the system's PDF viewer.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace HDFrame.PdfViewer
{
    public class PdfPreview : Window
    {
        public PdfPreview(string fileName)
        {
            FileName = fileName ?? string.Empty;
            var body = new StackPanel();
            body.Children.Add(UiText.Paragraph(UiText.Pick("PDF-Dokument:", "PDF document:")));
            body.Children.Add(new TextBox { Text = FileName, IsReadOnly = true, MinWidth = 400, Margin = new Thickness(0, 0, 0, 6) });
            UiText.Layout(this, "PDF", body,
                UiText.CreateButton(UiText.Pick("Öffnen", "Open"), (s, e) => Open()),
                UiText.CreateButton(UiText.Pick("Schließen", "Close"), (s, e) => Close()));
        }

        /// <summary>The PDF file shown.</summary>
        public string FileName { get; }

        private void Open()
        {
            try
            {
                Process.Start(new ProcessStartInfo(FileName) { UseShellExecute = true });
            }
            catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException)
            {
                MessageBox.Show(this, ex.Message, Title);
            }
        }
    }
}
