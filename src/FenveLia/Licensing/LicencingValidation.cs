using Ac.Gui.Forms;
using System;
namespace FenveLia.Licensing {
    public static class LicencingValidation {
        public static void StartIfValid(Action startProtected, Action checkSoftwarePotentialLicencing) {
            // On vérifie la licence avant de charger tous les composants du logiciel.
            try {
                // When the check returns false nothing starts and no message is shown.
                if (Licenses.IsSpLicenceValid(checkSoftwarePotentialLicencing)) {
                    startProtected();
                }
            }
            catch (Exception ex) {
                // Exceptions from both the check and startProtected end here and are not rethrown.
                ExceptionHandler.Show(ex);
            }
        }
    }
}
