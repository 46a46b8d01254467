/*
 * Checks SmartBrowserMui's lookup of text by code, its filling of control texts by control name,
 * and group-name translation after Localization.Language is changed.
 */
using System.Windows.Forms;
using Ac.Mui;
using FenveLia.Revit.Extentions.Common.Controls;
using FenveLia.SmartBrowser.Mui;
using Xunit;

namespace FenveLia.SmartBrowser.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void GetString_GivesTheTableTextOrTheDefault()
        {
            Assert.Equal("Sort and Mark Elements", SmartBrowserMui.GetString("labelSortAndMarkElements"));
            // The message text is a format string that takes the parameter name.
            Assert.Equal("The parameter Mark was not found.", string.Format(SmartBrowserMui.GetString("messageParameterNotFound"), "Mark"));
            // An unknown code gives the supplied default.
            Assert.Equal("fallback", SmartBrowserMui.GetString("noSuchCode", "fallback"));
        }

        [Fact]
        public void SetControlsText_SetsNamedControlsFromTheTableAndKeepsTheOthers()
        {
            using (var form = new Form { Name = "labelOptions", Text = "x" })
            {
                var inner = new Panel();
                var label = new Label { Name = "labelReadingData", Text = "kept" };
                var button = new Button { Name = "labelSortAndMarkElements" };
                inner.Controls.Add(label);
                inner.Controls.Add(button);
                form.Controls.Add(inner);

                // The button sits inside a panel, so the control walk reaches nested children, and
                // the form's own name is looked up too.
                SmartBrowserMui.SetControlsText(form);

                // labelOptions maps to Options, while the label named labelReadingData keeps its
                // text.
                Assert.Equal("Options", form.Text);
                Assert.Equal("kept", label.Text);
                Assert.Equal("Sort and Mark Elements", button.Text);
            }
        }

        [Fact]
        public void TranslateGroupField_TranslatesOnlyOutsideEnglish()
        {
            // Language is shared static state, so the finally block puts English back even when an
            // assertion fails.
            try
            {
                Localization.Language = "en";
                Assert.Equal("Identity Data", ListViewFieldsTranslation.TranslateGroupField("Identity Data"));

                // Under German these four group names come back unchanged.
                Localization.Language = "de";
                Assert.Equal("Identity Data", ListViewFieldsTranslation.TranslateGroupField("Identity Data"));
                Assert.Equal("Other", ListViewFieldsTranslation.TranslateGroupField("Other"));
                Assert.Equal("Graphics", ListViewFieldsTranslation.TranslateGroupField("Graphics"));
                Assert.Equal("Dimensions", ListViewFieldsTranslation.TranslateGroupField("Dimensions"));
            }
            finally
            {
                Localization.Language = "en";
            }
        }
    }
}
