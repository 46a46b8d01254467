/*
 * Checks startup when the licence is refused: nothing is registered with the host, a prompt text
 * is written to the console, and session values are still stored. LicencingValidation.StartIfValid
 * is also called directly. These calls show that it runs the prompt instead of the protected
 * start, and that an exception from the check is written to the error stream rather than thrown.
 */
using System;
using System.IO;
using Ac.Mui;
using Autodesk.Revit.UI;
using FenveLia.Licensing;
using FenveLia.Revit.SmartBrowser;
using FenveLia.Utilities.AppDomainUtils;
using Xunit;

namespace FenveLia.SmartBrowser.Tests
{
    public class StartTests
    {
        [Fact]
        public void OnStartup_WithTheLicenceRefused_RegistersNothingAndShowsThePrompt()
        {
            var host = new UIControlledApplication();
            var output = new StringWriter();
            var console = Console.Out;
            // Console output is captured so the prompt text can be checked. The original writer is
            // restored in finally.
            Console.SetOut(output);
            try
            {
                // Startup still reports success when the licence is refused.
                Assert.Equal(Result.Succeeded, new SmartBrowserApplication().OnStartup(host));
            }
            finally
            {
                Console.SetOut(console);
            }

            // Without a licence, no ribbon panels and no library paths are registered.
            Assert.Empty(host.GetRibbonPanels());
            Assert.Empty(host.ControlledApplication.GetLibraryPaths());
            Assert.Contains("No valid licence", output.ToString());
            // The display name and localisation language are stored even though the licence is
            // refused.
            Assert.Equal(SmartBrowserApplication.DisplayName, ConfigAppDomain.GetComponentDisplayName());
            Assert.Equal(Localization.Language, ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsE83.LocalizationLanguage", null));
        }

        [Fact]
        public void StartIfValid_RunsThePromptAndNotTheProtectedStart()
        {
            bool started = false, prompted = false;

            // The first delegate is the protected start and the second the prompt. With the
            // licence refused, only the prompt runs.
            LicencingValidation.StartIfValid(() => started = true, () => prompted = true);

            Assert.True(prompted);
            Assert.False(started);
        }

        [Fact]
        public void StartIfValid_ShowsAnErrorOfTheCheckInsteadOfThrowing()
        {
            var errors = new StringWriter();
            var error = Console.Error;
            Console.SetError(errors);
            try
            {
                // The prompt delegate throws. StartIfValid catches the exception and writes its
                // message to Console.Error.
                LicencingValidation.StartIfValid(() => { }, () => throw new InvalidOperationException("licence service down"));
            }
            finally
            {
                Console.SetError(error);
            }

            Assert.Contains("licence service down", errors.ToString());
        }
    }
}
