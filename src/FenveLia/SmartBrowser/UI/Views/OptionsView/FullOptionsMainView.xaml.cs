/*
 * Dialog window that closes itself with the view model's bool as DialogResult when the view model
 * raises Close, and notifies the view model once on first load. A null view model is accepted; the
 * window then has no DataContext, and the load and close handlers do nothing.
 */
using System;
using System.Windows;
using FenveLia.SmartBrowser.UI.ViewModels.OptionsViewModel;

namespace FenveLia.SmartBrowser.UI.Views.OptionsView
{
    /// <summary>
    /// Interaction logic for FullOptionsMainView.xaml
    /// </summary>
    public partial class FullOptionsMainView : Window
    {
        public FullOptionsMainView(FullOptionsMainViewModel viewModel)
        {
            this.InitializeComponent();
            if (viewModel != null)
            {
                this.DataContext = viewModel;
                viewModel.Close += CloseView;

            }
            Loaded += OptionsMainView_Loaded;
            this.Closed += OptionsMainView_Closed;
        }

        private void OptionsMainView_Loaded(object sender, RoutedEventArgs e)
        {
            // Switching to Manual after the first layout keeps the size that layout produced while
            // letting the user resize the window freely.
            SizeToContent = SizeToContent.Manual;
            (this.DataContext as FenveLia.Wpf.Extensions.Base.ViewModelBase)?.ViewLoaded();
            Loaded -= OptionsMainView_Loaded;
        }

        private void CloseView(bool b)
        {
            this.DialogResult = b;
            if (this.DataContext is FenveLia.Wpf.Extensions.Base.ViewModelBase viewModel)
                viewModel.Close -= CloseView;
            // The Closed handler would only repeat this unsubscription, so it is detached before
            // closing.
            this.Closed -= OptionsMainView_Closed;
            Close();
        }

        private void OptionsMainView_Closed(object sender, EventArgs e)
        {
            if (this.DataContext is FenveLia.Wpf.Extensions.Base.ViewModelBase viewModel)
                viewModel.Close -= CloseView;
        }

    }
}
