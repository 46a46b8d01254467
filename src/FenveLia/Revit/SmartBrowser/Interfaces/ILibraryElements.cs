using System.Threading.Tasks;
using System.Windows.Forms;
using FenveLia.CommonControls.UI.DialogService;
using FenveLia.CommonControls.UI.Progress;
using FenveLia.Revit.SmartBrowser.ModifyManager;
using FenveLia.SmartBrowser.Models.FamilyLibrary;

namespace FenveLia.Revit.SmartBrowser.Interfaces
{
    /// <summary>
    /// Sorts and marks the family types shown in the family-type grid.
    /// </summary>
    public interface ILibraryElements
    {
        DocumentContainer DocH { get; set; }

        IMessageDialogService MessageDialogService { get; set; }

        IProgressReportService ProgressDialogService { get; set; }

        /// <summary>
        /// Works on the rows of the given grid for the types described by familyTypeInfo; awaiting
        /// the task waits for the whole run.
        /// </summary>
        Task RenumberLibraryElements(ParameterData sortMarkParameter, FamilyTypeInfo familyTypeInfo, DataGridView dataGridView);
    }
}
