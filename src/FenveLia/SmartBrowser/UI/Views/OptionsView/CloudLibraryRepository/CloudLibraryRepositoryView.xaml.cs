/*
 * WPF code-behind for a user control whose constructor only loads its XAML-defined layout.
 */
namespace FenveLia.SmartBrowser.UI.Views.OptionsView.CloudLibraryRepository
{
    #region Using Directives

    using System.Windows.Controls;

    #endregion

    /// <summary>
    ///     Interaction logic for CloudLibraryRepositoryView.xaml.
    /// </summary>
    public partial class CloudLibraryRepositoryView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public CloudLibraryRepositoryView()
        {
            // InitializeComponent, generated from the XAML, builds the visual tree, so anything
            // added later must come after it.
            this.InitializeComponent();
        }
        #endregion
    }
}
