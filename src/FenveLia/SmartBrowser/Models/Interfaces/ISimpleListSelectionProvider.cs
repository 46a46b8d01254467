using System.Collections.Generic;
using FenveLia.Common.DTO;

namespace FenveLia.SmartBrowser.Models.Interfaces
{
    /// <summary>
    /// Asks the user for one of the available items.
    /// </summary>
    public interface ISimpleListSelectionProvider<T>
    {
        List<DisplayModel<T>> AvailableItems { get; }

        T Provide();
    }
}
