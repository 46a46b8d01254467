using System.Drawing;
using System.Windows.Forms;

namespace FenveLia.ProgressBar
{
    /// <summary>
    /// One modeless progress window shared by the whole add-in: a text, an optional bar, a comment line
    /// and a cancel button that the user may press while the work goes on.
    /// </summary>
    public static class Progress
    {
        private static Form _form;
        private static Label _text;
        private static Label _comment;
        private static System.Windows.Forms.ProgressBar _bar;
        private static Button _cancel;
        private static bool _terminatedByUser;

        public static void Show(string text, bool showProgressBar)
        {
            EnsureForm();
            // Each Show starts a new run, so a cancel pressed during an earlier run must not carry
            // over.
            _terminatedByUser = false;
            _text.Text = text;
            _comment.Text = string.Empty;
            _bar.Visible = showProgressBar;
            _cancel.Visible = false;
            _form.Show();
            // DoEvents handles pending messages so the window paints and a cancel click is seen
            // while the caller keeps the thread busy.
            Application.DoEvents();
        }

        public static void ProgressInit(int count)
        {
            EnsureForm();
            // A negative count makes the bar throw.
            _bar.Maximum = count;
            _bar.Value = 0;
        }

        public static void ProgressNext()
        {
            EnsureForm();
            // Steps beyond the count are ignored, since a Value above Maximum would throw.
            if (_bar.Value < _bar.Maximum)
            {
                _bar.Value++;
            }
            Application.DoEvents();
        }

        public static void SetComment(string comment)
        {
            EnsureForm();
            _comment.Text = comment;
            Application.DoEvents();
        }

        public static void ShowCancelButton()
        {
            EnsureForm();
            _cancel.Visible = true;
        }

        public static void HideCancelButton()
        {
            // Before the window exists there is no button to hide.
            if (_form != null)
            {
                _cancel.Visible = false;
            }
        }

        public static bool WasTerminatedByUser()
        {
            // The flag is set only by a click event, so pending messages are processed before it
            // is read.
            Application.DoEvents();
            return _terminatedByUser;
        }

        public static void Hide()
        {
            _form?.Hide();
        }

        /// <summary>
        /// Builds the window once on first use; later calls reuse it and its controls.
        /// </summary>
        private static void EnsureForm()
        {
            if (_form != null)
            {
                return;
            }
            _form = new Form { Width = 420, Height = 150, FormBorderStyle = FormBorderStyle.FixedDialog, ControlBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterScreen };
            _text = new Label { Location = new Point(10, 10), Width = 380 };
            _bar = new System.Windows.Forms.ProgressBar { Location = new Point(10, 35), Width = 380 };
            _comment = new Label { Location = new Point(10, 65), Width = 380, AutoEllipsis = true };
            _cancel = new Button { Location = new Point(315, 85), Text = "Cancel", Visible = false };
            _cancel.Click += (s, e) => _terminatedByUser = true;
            _form.Controls.AddRange(new Control[] { _text, _bar, _comment, _cancel });
        }
    }
}
