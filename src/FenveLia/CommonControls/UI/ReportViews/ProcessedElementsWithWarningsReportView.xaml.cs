using System.Windows;

namespace FenveLia.CommonControls.UI.ReportViews
{
    public partial class ProcessedElementsWithWarningsReportView : Window
    {
        public ProcessedElementsWithWarningsReportView()
        {
            InitializeComponent();
            // A column header is not in the visual tree, so it takes the view model's text here.
            DataContextChanged += (s, e) => NameColumn.Header = (e.NewValue as ProcessedElementsWithWarningsReportViewModel)?.NameColumnHeader;
        }
    }
}
