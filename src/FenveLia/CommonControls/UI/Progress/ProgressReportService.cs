namespace FenveLia.CommonControls.UI.Progress
{
    /// <summary>
    /// Progress reporting behind an interface so callers need not use the static window directly.
    /// </summary>
    public interface IProgressReportService
    {
        void Show(string text, bool showProgressBar);

        void ProgressInit(int count);

        void ProgressNext();

        void SetComment(string comment);

        void ShowCancelButton();

        /// <summary>
        /// True once the user has pressed cancel since the last Show.
        /// </summary>
        bool WasTerminatedByUser();

        void Hide();
    }

    /// <summary>
    /// Reports through the shared progress window.
    /// </summary>
    public class ProgressReportService : IProgressReportService
    {
        public void Show(string text, bool showProgressBar) => FenveLia.ProgressBar.Progress.Show(text, showProgressBar);

        public void ProgressInit(int count) => FenveLia.ProgressBar.Progress.ProgressInit(count);

        public void ProgressNext() => FenveLia.ProgressBar.Progress.ProgressNext();

        public void SetComment(string comment) => FenveLia.ProgressBar.Progress.SetComment(comment);

        public void ShowCancelButton() => FenveLia.ProgressBar.Progress.ShowCancelButton();

        public bool WasTerminatedByUser() => FenveLia.ProgressBar.Progress.WasTerminatedByUser();

        public void Hide() => FenveLia.ProgressBar.Progress.Hide();
    }
}
