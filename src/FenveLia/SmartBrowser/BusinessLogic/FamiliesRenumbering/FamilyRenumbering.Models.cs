/*
 * Holds one family's renumbering outcome: a message plus per-type results, whose successes decide
 * validity.
 */
using System.Collections.Generic;
using System.Linq;
using FenveLia.SmartBrowser.Models.FamilyLibrary;

namespace FenveLia.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    public class FamilyNumberingResult
    {
        public oFamily Family { get; set; }
        public string RenumberingMessage { get; set; }

        /// <summary>
        /// A null list gives false, but an empty list gives true, since All holds vacuously.
        /// </summary>
        public bool IsValid()
        {
            if (RenumberedTypes is null) return false;
            return RenumberedTypes.All(x => x.Success);
        }

        public List<TypeNumberingResult> RenumberedTypes { get; set; } = new List<TypeNumberingResult>();
    }
}
