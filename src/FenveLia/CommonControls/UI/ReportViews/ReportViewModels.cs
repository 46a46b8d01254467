using System.Collections.Generic;

namespace FenveLia.CommonControls.UI.ReportViews
{
    /// <summary>
    /// One report row: the group it belongs to, the item's name and what happened to it.
    /// </summary>
    public class SimpleReportItemViewModel
    {
        public SimpleReportItemViewModel(string group, string name, string message)
        {
            Group = group;
            Name = name;
            Message = message;
        }

        public string Group { get; }

        public string Name { get; }

        public string Message { get; }
    }

    /// <summary>
    /// Summary of a run for the report view: three free texts, the counts and the rows. The counts
    /// are stored as passed and are not derived from Items.
    /// </summary>
    public class ProcessedElementsWithWarningsReportViewModel
    {
        public ProcessedElementsWithWarningsReportViewModel(string title, string text1, string text2, string text3,
            int totalCount, int succeededCount, int failedCount, string nameColumnHeader, List<SimpleReportItemViewModel> items)
        {
            Title = title;
            Text1 = text1;
            Text2 = text2;
            Text3 = text3;
            TotalCount = totalCount;
            SucceededCount = succeededCount;
            FailedCount = failedCount;
            NameColumnHeader = nameColumnHeader;
            Items = items;
        }

        public string Title { get; }
        public string Text1 { get; }
        public string Text2 { get; }
        public string Text3 { get; }
        public int TotalCount { get; }
        public int SucceededCount { get; }
        public int FailedCount { get; }
        /// <summary>
        /// Header text for the column that shows each row's Name.
        /// </summary>
        public string NameColumnHeader { get; }
        public List<SimpleReportItemViewModel> Items { get; }
    }
}
