using FenveLia.Wpf.Extensions.Base;

namespace FenveLia.SmartBrowser.UI.ViewModels.OptionsViewModel
{
    /// <summary>
    /// The options dialog: OK closes it with true, Cancel with false.
    /// </summary>
    public class OptionsMainViewModel : ViewModelBase
    {
        public OptionsMainViewModel()
        {
            OkCommand = new RelayCommand(_ => RaiseClose(true));
            CancelCommand = new RelayCommand(_ => RaiseClose(false));
        }

        public RelayCommand OkCommand { get; }

        public RelayCommand CancelCommand { get; }
    }

    /// <summary>
    /// The options dialog with the company library tab.
    /// </summary>
    public class FullOptionsMainViewModel : OptionsMainViewModel
    {
    }
}
