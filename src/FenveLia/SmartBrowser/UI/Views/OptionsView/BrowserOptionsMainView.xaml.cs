/*
 * Dialog window bound to an options view model that closes itself when the view model raises
 * Close, passing the supplied bool on as DialogResult. The view model is told once, on first load,
 * that its view is ready. Both ways of closing detach the Close handler, so the view model keeps
 * no reference to the closed window.
 */
using FenveLia.SmartBrowser.UI.ViewModels.OptionsViewModel;
using System.Windows;
using System;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for BrowserOptionsMainView.xaml
    /// </summary>
    public partial class BrowserOptionsMainView : Window
    {
        public BrowserOptionsMainView(OptionsMainViewModel viewModel)
        {
            this.InitializeComponent();
            this.DataContext = viewModel;
            viewModel.Close += CloseView;
            Loaded += OptionsMainView_Loaded;
            this.Closed += OptionsMainView_Closed;
        }

        private void OptionsMainView_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as FenveLia.Wpf.Extensions.Base.ViewModelBase)?.ViewLoaded();
            // Loaded can fire more than once, so unsubscribing keeps ViewLoaded to a single call.
            Loaded -= OptionsMainView_Loaded;
        }

        private void CloseView(bool b)
        {
            // Setting DialogResult requires the window to have been opened with ShowDialog;
            // otherwise WPF throws.
            DialogResult = b;
            if (DataContext is FenveLia.Wpf.Extensions.Base.ViewModelBase viewModel)
                viewModel.Close -= CloseView;
            // The Closed handler would only repeat the unsubscription just done, so it is removed
            // first.
            Closed -= OptionsMainView_Closed;
            Close();
        }

        private void OptionsMainView_Closed(object sender, EventArgs e)
        {
            if (DataContext is FenveLia.Wpf.Extensions.Base.ViewModelBase viewModel)
                viewModel.Close -= CloseView;
        }
    }
}
