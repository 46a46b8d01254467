/*
 * Checks configuration that holds for the whole session, most of it stored through
 * ConfigAppDomain. The tests cover XML reading of distributor settings, the values InitAppDomain
 * stores and the sub-product checks that read them, help links keyed by a component's AppGuid, the
 * language fallback, and the environment-variable snapshot. ConfigAppDomain values outlive a
 * single test, so tests that change shared keys reset them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Ac.Products;
using FenveLia.Licensing;
using FenveLia.Utilities.AppDomainUtils;
using Xunit;

namespace FenveLia.SmartBrowser.Tests
{
    public class SessionTests
    {
        [Fact]
        public void DistributorConfiguration_ReadsEachAddEntry()
        {
            const string appConfig = "<configuration><appSettings><add key=\"Distributor\" value=\"ACME\" /><add key=\"Region\" /></appSettings></configuration>";

            // XmlSerializer maps each add element to one entry. An add without a value attribute
            // leaves Value null.
            var config = (DistributorConfiguration)new XmlSerializer(typeof(DistributorConfiguration)).Deserialize(new StringReader(appConfig));

            Assert.Equal(2, config.AppSettings.Adds.Count);
            Assert.Equal("Distributor", config.AppSettings.Adds[0].Key);
            Assert.Equal("ACME", config.AppSettings.Adds[0].Value);
            Assert.Equal("Region", config.AppSettings.Adds[1].Key);
            Assert.Null(config.AppSettings.Adds[1].Value);
        }

        [Fact]
        public void InitAppDomain_SetsTheSessionValuesThatTheSubProductChecksRead()
        {
            try
            {
                // The third argument is the sub-product. With CLT, both CLT checks pass and the
                // documentation check fails.
                ConfigAppDomain.InitAppDomain("de", "Product", "CLT", "help-url", "Display");

                Assert.Equal("help-url", ConfigAppDomain.GetHelpUrl());
                Assert.Equal("Display", ConfigAppDomain.GetComponentDisplayName());
                // No active function was given, so it reads as empty text, not null.
                Assert.Equal("", ConfigAppDomain.GetActiveFunction());
                Assert.True(ConfigAppDomain.IsWoodFramingClt());
                Assert.True(ConfigAppDomain.IsWoodFramingCltOrSmartDocumentation());
                Assert.False(ConfigAppDomain.IsSmartDocumentation());

                // Overwriting the sub-product key with DOCUMENTATION turns IsSmartDocumentation
                // true.
                ConfigAppDomain.SetValue("ApplicationData_SubProductE83CLT", "DOCUMENTATION");
                Assert.True(ConfigAppDomain.IsSmartDocumentation());
            }
            finally
            {
                // The sub-product key is cleared and the session re-initialised in English, so
                // later tests start from defaults.
                ConfigAppDomain.SetValue("ApplicationData_SubProductE83CLT", null);
                ConfigAppDomain.InitAppDomain("en", null, null, null);
            }
        }

        [Fact]
        public void GetHelpAdress_ReadsTheLinkStoredUnderTheComponentsAppGuid()
        {
            // Help links are stored under the AppGuid value followed by HelpUrl, so app-1 is read
            // from app-1HelpUrl.
            ConfigAppDomain.SetValue("app-1HelpUrl", "https://help.invalid/app-1");

            Assert.Equal("https://help.invalid/app-1", ConfigAppDomain.GetHelpAdress(new Component { Parameters = new List<Parameter> { new Parameter { Key = "AppGuid", Value = "app-1" } } }));
            Assert.Equal("", ConfigAppDomain.GetHelpAdress(new Component { Parameters = new List<Parameter> { new Parameter { Key = "AppGuid", Value = "app-2" } } }));
            // An AppGuid with no stored link, or a component without parameters, gives empty text.
            Assert.Equal("", ConfigAppDomain.GetHelpAdress(new Component()));
        }

        [Fact]
        public void SetDesiredLanguage_FallsBackToEnglish()
        {
            // After a blank language is set, GetDesiredLanguage returns en even though it is
            // passed xx.
            ConfigAppDomain.SetDesiredLanguage(" ");
            Assert.Equal("en", ConfigAppDomain.GetDesiredLanguage("xx"));
        }

        [Fact]
        public void GetEnvironmentVariables_HoldsTheProcessVariables()
        {
            // The variable is set on the current process, so the dictionary read next contains it.
            Environment.SetEnvironmentVariable("SB_TEST_VARIABLE", "value");

            Assert.Equal("value", EnviromentVariables.GetEnvironmentVariables()["SB_TEST_VARIABLE"]);
        }
    }
}
