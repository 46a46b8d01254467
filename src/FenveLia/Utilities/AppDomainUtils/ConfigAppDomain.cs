/*
 * Keeps string settings for the running session in named data slots of the current AppDomain,
 * through SetValue and GetValue, which every typed getter and setter here wraps with a fixed key
 * and a default. InitAppDomain seeds language, help link, product and sub-product. The product
 * checks then read the sub-product slot it wrote, and ApplicationData reads the same product keys
 * to build its folders. Errors are swallowed almost throughout, so a failed write leaves the
 * earlier value in place and a failed read yields the caller's default.
 */
using Ac.Gui.Controls;
using Ac.Products;
using System;

namespace FenveLia.Utilities.AppDomainUtils
{
    /// <summary>
    /// Shared session values kept in the current AppDomain's data slots, so every assembly loaded
    /// into that AppDomain sees the same values. They are not persisted.
    /// </summary>
    public class ConfigAppDomain
    {

        /// <summary>
        /// These key names are public static fields that can be reassigned. Changing one changes
        /// which slot every later read and write through that property uses.
        /// </summary>
        public static string DesiredLanguageDomainKey = "SmartDockDesiredLanguage";
        public static string SmartDockVendorPanelNameDomainKey = "SmartDockVendorPanelName";
        public static string SmartDockVendorDomainKey = "SmartDockVendorDomainValue";
        public static string GetComponentLibaryPathToMetricOrImperial()
        {
            // This reads "LibraryPathFull", which is not the key SetComponentLibaryPath writes, so
            // a path set through that setter does not come back from this getter.
            return GetValue("PelreLiaRevitBidExtentionsE83.LibraryPathFull", "");
        }

        public static void SetComponentLibaryPath(string path)
        {
            try
            {
                SetValue("PelreLiaRevitBidExtentionsE83.LibraryPath", path);
            }
            catch { }
        }

        public static string GetComponentLibaryPath()
        {
            return GetValue("PelreLiaRevitBidExtentionsE83.LibraryPath", "");
        }

        public static void SetComponentLibaryPathDomain(string path)
        {
            try
            {
                SetValue("FenveLia.Domain.LibraryPath", path);
            }
            catch { }
        }

        /// <summary>
        /// Pairs with SetComponentLibaryPathDomain through the same key. An unset slot reads as an
        /// empty string.
        /// </summary>
        public static string GetComponentLibaryPathDomain()
        {
            try
            {
                return GetValue("FenveLia.Domain.LibraryPath", "");
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Reads "Ac.Domain.DataFolderPath". Nothing in this class writes it, and an unset slot
        /// yields an empty string.
        /// </summary>
        public static string GetComponentDataFolderPathDomain()
        {
            try
            {
                return GetValue("Ac.Domain.DataFolderPath", "");
            }
            catch { }
            return "";
        }



        public static void SetValue(string code, string value)
        {
            try
            {
                // Storing null here makes later GetValue calls return the caller's default again,
                // because GetValue treats a null slot the same as one that was never set.
                AppDomain.CurrentDomain.SetData(code, value);
            }
            catch { }
        }

        /// <summary>
        /// Returns the value's ToString(), or defaulValue when the slot is empty or reading it
        /// throws.
        /// </summary>
        public static string GetValue(string code, string defaulValue)
        {
            try
            {
                // GetData returns null for a name that was never set, and that null is what sends
                // unset keys to the default.
                object value = AppDomain.CurrentDomain.GetData(code);

                if (value != null)
                {
                    return value.ToString();
                }
                else
                {
                    return defaulValue;
                }
            }
            catch { }
            return defaulValue;
        }

        /// <summary>
        /// DOCUMENTATION is checked under both the sub-product key and its CLT variant.
        /// </summary>
        public static bool IsSmartDocumentation()
        {
            // The comparison is exact and case-sensitive, so a stored "documentation" does not
            // match.
            if (ConfigAppDomain.GetValue("ApplicationData_SubProductE83", "") == "DOCUMENTATION")
            {
                return true;
            }
            else if (ConfigAppDomain.GetValue("ApplicationData_SubProductE83CLT", "") == "DOCUMENTATION")
            {
                return true;
            }

            return false;
        }

        public static bool IsWoodFramingClt()
        {
            // Only the main sub-product key is checked here, unlike IsSmartDocumentation, which
            // also reads the CLT variant. For example, a sub-product of "OAK" returns true, while
            // "oak" returns false.
            if (ConfigAppDomain.GetValue("ApplicationData_SubProductE83", "") == "CLT" || ConfigAppDomain.GetValue("ApplicationData_SubProductE83", "") == "OAK")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true for a sub-product of CLT or OAK, or for DOCUMENTATION under either key.
        /// ApplicationData.GetFileName uses this result to switch to the static-folder sub-product
        /// key.
        /// </summary>
        public static bool IsWoodFramingCltOrSmartDocumentation()
        {
            if (IsWoodFramingClt())
            {
                return true;
            }
            else if (IsSmartDocumentation())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the current AppDomain's slots for language, help link, product and sub-product, and
        /// clears the active function. Any exception is swallowed, so a failure partway leaves the
        /// earlier values set.
        /// </summary>
        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductE83, string ApplicationData_SubProductE83, string HelpURL)
        {
            try
            {

                SetValue("PelreLiaRevitBidExtentionsE83.LocalizationLanguage", LocalizationLanguage);
                SetValue("PelreLiaRevitBidExtentionsE83.HelpURL", HelpURL);

                SetValue("ApplicationData_ProductE83", ApplicationData_ProductE83);
                SetValue("ApplicationData_SubProductE83", ApplicationData_SubProductE83);

                // If HideCancelButton throws, the catch skips the next line, so the previous
                // active function is not cleared.
                FenveLia.ProgressBar.Progress.HideCancelButton();
                SetValue("PelreLiaRevitBidExtentionsE83.ActiveFunction", "");
            }
            catch (Exception)
            {
            }
        }

        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductE83, string ApplicationData_SubProductE83, string HelpURL, string ComponentDisplayName)
        {
            InitAppDomain(LocalizationLanguage, ApplicationData_ProductE83, ApplicationData_SubProductE83, HelpURL);
            // The display name is written outside the four-argument call's try block. It is
            // therefore set even if that initialization stopped partway.
            SetComponentDisplayName(ComponentDisplayName);
        }

        public static void SetComponentDisplayName(string ComponentDisplayName)
        {
            SetValue("PelreLiaRevitBidExtentionsE83.ComponentDisplayName", ComponentDisplayName);
        }

        public static void SetComponentName(string componentName)
        {
            SetValue("PelreLiaRevitBidExtentionsE83.ComponentName", componentName);
        }

        public static string GetComponentDisplayName()
        {
            return GetValue("PelreLiaRevitBidExtentionsE83.ComponentDisplayName", "");
        }

        public static void SetActiveFunction(string value)
        {
            SetValue("PelreLiaRevitBidExtentionsE83.ActiveFunction", value);
        }

        public static string GetActiveFunction()
        {
            return GetValue("PelreLiaRevitBidExtentionsE83.ActiveFunction", "");
        }

        public static string GetComponentName()
        {
            // Unlike the other getters here, an unset component name falls back to a fixed
            // non-empty name rather than an empty string.
            return GetValue("PelreLiaRevitBidExtentionsE83.ComponentName", "tools4revit");
        }

        public static void SetDisplayVersion(string displayVersion)
        {
            SetValue("PelreLiaRevitBidExtentionsE83.DisplayVersion", displayVersion);
        }

        public static string GetDisplayVersion()
        {
            return GetValue("PelreLiaRevitBidExtentionsE83.DisplayVersion", "");
        }

        public static void SetComponentProgramDataForlder(string programDataForlder)
        {
            SetValue("PelreLiaRevitBidExtentionsE83.ProgramDataForlder", programDataForlder);
        }

        public static string GetComponentProgramDataForlder()
        {
            return GetValue("PelreLiaRevitBidExtentionsE83.ProgramDataForlder", "");
        }

        public static void ShowHelp()
        {
            try
            {
                string helpURL = ConfigAppDomain.GetHelpUrl();

                // GetHelpUrl defaults to an empty string when no link is stored.
                if (!string.IsNullOrEmpty(helpURL))
                {
                    HttpLinkLauncher.OpenLink(helpURL);
                }
            }
            catch (Exception)
            {
            }
        }

        public static string GetHelpUrl(string defaultValue = "")
        {
            // Callers can pass another default, which is returned only when no HelpURL slot is
            // set.
            return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsE83.HelpURL", defaultValue);
        }

        public static void SetComponentLibraryUnitType(string unitType)
        {
            try
            {
                SetValue("Ac.RevitTRME.Extentions.LibraryUnitType", unitType);
            }
            catch { }
        }

        public static string GetComponentLibraryUnitType()
        {
            try
            {
                return GetValue("Ac.RevitTRME.Extentions.LibraryUnitType", "");
            }
            catch { }
            return "";
        }


        /// <summary>
        /// Looks up the help link stored under the component's AppGuid value followed by "HelpUrl".
        /// Returns an empty string if the parameter or the link is missing.
        /// </summary>
        public static string GetHelpAdress(Component component)
        {
            try
            {
                // Takes the first parameter whose key is exactly "AppGuid". A null component or
                // parameter list throws, and the catch below turns that into an empty string.
                Parameter guidParam = component.Parameters.Find(x => x.Key == "AppGuid");
                if (guidParam != null && !string.IsNullOrWhiteSpace(guidParam.Value))
                {
                    // The key is the GUID text with "HelpUrl" appended directly. For example, an
                    // AppGuid value "abc" reads slot "abcHelpUrl". A whitespace-only link counts
                    // as missing.
                    string adress = ConfigAppDomain.GetValue(guidParam.Value + "HelpUrl", "");
                    if (!string.IsNullOrWhiteSpace(adress))
                    {
                        return adress;
                    }
                }
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// A blank or null language falls back to "en".
        /// </summary>
        public static void SetDesiredLanguage(String twoLetterIsoLanguage)
        {
            // Only blank input is replaced. The value is not checked to be a two-letter code, so
            // "english" is stored exactly as given.
            if (string.IsNullOrWhiteSpace(twoLetterIsoLanguage))
            {
                twoLetterIsoLanguage = "en";
            }
            SetValue(DesiredLanguageDomainKey, twoLetterIsoLanguage);
        }

        public static string GetDesiredLanguage(string defaultValue = "en")
        {
            // The default "en" matches the setter's fallback, so both an unset slot and a blank
            // setting read back as "en" unless the caller passes another default.
            return GetValue(DesiredLanguageDomainKey, defaultValue);
        }

        public static string GetDockVendorDomainValue(string defaultValue)
        {
            // The vendor value has no built-in default and returns exactly what the caller passes
            // when the slot is unset.
            return GetValue(SmartDockVendorDomainKey, defaultValue);
        }

        public static string GetPanelNameBySmartDock()
        {
            // An unset panel name yields a fixed panel title instead of an empty string.
            return GetValue(SmartDockVendorPanelNameDomainKey, "TOOLS 4 BIM");
        }
    }
}
