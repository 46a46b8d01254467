/*
 * Result types of a marking run: one result per type, and a list of per-family results.
 */
using System.Collections.Generic;
using System.Linq;
using FenveLia.SmartBrowser.Models.FamilyLibrary;

namespace FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    /// <summary>
    /// Whether a type received its mark, and why not.
    /// </summary>
    public class TypeNumberingResult
    {
        public oType Type { get; set; }

        public bool Success { get; set; }

        public string RenumberingMessage { get; set; }
    }

    public class NumberingResult
    {
        public List<FamilyNumberingResult> RenumberedFamilies { get; set; } = new List<FamilyNumberingResult>();

        /// <summary>
        /// True when at least one family result is valid; false when the list is empty.
        /// </summary>
        public bool AnyValid() => RenumberedFamilies.Any(f => f.IsValid());
    }
}
