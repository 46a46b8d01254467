using System.Windows;

namespace FenveLia.CommonControls.UI.DialogService
{
    public interface IMessageDialogService
    {
        void ShowOkDialog(string title, string message);
    }

    public class MessageDialogService : IMessageDialogService
    {
        public void ShowOkDialog(string title, string message)
        {
            // MessageBox takes the message first and the title second.
            MessageBox.Show(message, title, MessageBoxButton.OK);
        }
    }
}
