/*
 * Wraps an oType as a list row whose selection state can be toggled, exposing the type's name and
 * its family's name and path as read-only values.
 */
using FenveLia.SmartBrowser.Models.FamilyLibrary;
using FenveLia.Wpf.Extensions.Base;

namespace FenveLia.SmartBrowser.UI.ViewModels.Browser.HelperViewModels
{
    public class oTypeSelectionViewModel : BindableBase
    {
        private oType _type;
        private bool _isSelected;

        public oType Type { get => _type; }
        /// <summary>
        /// Only this property can change after construction, and it updates through SetProperty.
        /// </summary>
        public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }
        public string Name
        {
            // Yields null when constructed with a null type.
            get => _type?.Name;
        }
        public string FamilyName
        {
            get => _type?.Family.FamilyName;
        }
        public string FamilyPath
        {
            get => _type?.Family.Path;
        }
        public oTypeSelectionViewModel(oType type)
        {
            _type = type;
        }
    }
}
