using Autodesk.Revit.DB;
using FenveLia.SmartBrowser.Models.FamilyLibrary;

namespace FenveLia.Revit.SmartBrowser.ParameterUtils
{
    public static class FamilyManagerParameterUtils
    {
        /// <summary>
        /// The family parameter by its built-in parameter first, then by its name; null when neither
        /// finds it.
        /// </summary>
        public static FamilyParameter GetParameter(this FamilyManager familyManager, ParameterData parameterData)
        {
            FamilyParameter parameter = null;
            if (parameterData.BuiltInParam != BuiltInParameter.INVALID)
            {
                parameter = familyManager.get_Parameter(parameterData.BuiltInParam);
            }
            return parameter ?? familyManager.get_Parameter(parameterData.ParameterName);
        }
    }
}
