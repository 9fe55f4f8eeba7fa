/*
 * Wraps a named inner document viewer and exposes its content as a bindable Document dependency
 * property, so setting or binding Document forwards the FlowDocument to the viewer.
 */
using System.Windows.Controls;
using System.Windows;
using Application = System.Windows.Application;

namespace EVNODOR.Windows.Controls
{
    public partial class FlowDocumentControl : UserControl
    {
        public System.Windows.Documents.FlowDocument Document
        {
            get => (System.Windows.Documents.FlowDocument)GetValue(DocumentProperty);

            set => SetValue(DocumentProperty, value);
        }
        public FlowDocumentControl()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty  DocumentProperty =
            DependencyProperty.Register("Document", typeof(System.Windows.Documents.FlowDocument), typeof(FlowDocumentControl), new PropertyMetadata(OnDocumentChanged));

        static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (FlowDocumentControl)d;
            // A null value is replaced with a new empty FlowDocument, so the inner viewer always
            // receives a document object.
            control.FlowDocument.Document = e.NewValue == null ? new System.Windows.Documents.FlowDocument() : (System.Windows.Documents.FlowDocument)e.NewValue;
        }
    }
}
