/*
 * Code-behind for a WPF window that adds no behavior beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace FenveLia.CommonControls.Notification
{
    // Interaction logic for NotificationWindow.xaml
    public partial class NotificationWindow : Window
    {
        #region Constructors
        public NotificationWindow()
        {
            // Builds the window's elements from its XAML; named controls stay null until this
            // runs.
            InitializeComponent();
        }
        #endregion
    }
}
