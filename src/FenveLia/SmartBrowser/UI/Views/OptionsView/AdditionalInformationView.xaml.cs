/*
 * Code-behind for a user control whose only behaviour is opening links from its XAML in the
 * system's default handler instead of navigating inside the application.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for AdditionalInformationView.xaml
    /// </summary>
    public partial class AdditionalInformationView : UserControl
    {
        public AdditionalInformationView()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // With UseShellExecute false, the default on .NET Core, Process.Start would try to run
            // the URI as a program rather than open it.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            // Marking the event handled stops WPF from also navigating to the link itself.
            e.Handled = true;
        }

    }
}
