/*
 * Exercises the templates page through its buttons, using Add to answer each name prompt, and
 * reads back the category drop-down, the template list, the campaign builder's template list and
 * the database. Rename and delete act on whatever the page has selected, and the expected results
 * pin down which item that is. Select switches the selected template row when a test needs another
 * one.
 */
using System.Linq;
using System.Windows.Forms;
using SpiceLogic.WinHTMLEditor.WinForm;
using SuperEmailSender.DB;
using Telerik.WinControls.UI;
using Xunit;

namespace Tests
{
    /// <summary>Templates page: categories and templates added, renamed, deleted, shown and edited.</summary>
    [Collection("ui")]
    public class TemplateTests
    {
        [Fact]
        public void CategoriesAddRenameAndDeleteWithTheirTemplates()
        {
            using var app = new AppHost().Licensed();
            Add(app, "TP_Btn_AddCategory", "News");
            Add(app, "TP_Btn_AddCategory", "Promo");
            Add(app, "TP_Btn_AddTemplate", "Welcome");
            // The rename lands on News, the first category, so the first category stays selected
            // after Promo is added and holds Welcome.
            Add(app, "TP_Btn_RenameCategory", "Letters");
            Assert.Equal(new[] { "Letters", "Promo" }, Categories(app));
            Assert.Equal(new[] { "Welcome" }, Templates(app));

            // Deleting the category also removes its templates from the list and from the
            // database.
            app.Click("TP_Btn_DeleteCategory");
            Assert.Equal(new[] { "Promo" }, Categories(app));
            Assert.Empty(Templates(app));
            using var db = new DbWrapperTemplates();
            Assert.Equal("Promo", db.GetAllCategories().Single().CategoryName);
            Assert.Empty(db.GetAllTemplates());
        }

        [Fact]
        public void TemplatesAddRenameAndDelete()
        {
            using var app = new AppHost().Licensed();
            Add(app, "TP_Btn_AddCategory", "News");
            Add(app, "TP_Btn_AddTemplate", "Welcome");
            Add(app, "TP_Btn_AddTemplate", "Offer");
            // Welcome becomes Hello, so the first template row is the selected one here.
            Add(app, "TP_Btn_RenameTemplate", "Hello");
            Assert.Equal(new[] { "Hello", "Offer" }, Templates(app));
            // The builder's template list follows the page's changes without a refresh.
            Assert.Equal(new[] { "Hello", "Offer" }, BuilderTemplates(app));

            app.Click("TP_Btn_DeleteTemplate");
            Assert.Equal(new[] { "Offer" }, Templates(app));
            Assert.Equal(new[] { "Offer" }, BuilderTemplates(app));
            using var db = new DbWrapperTemplates();
            Assert.Equal("Offer", db.GetAllTemplates().Single().TemplateName);

            // Renaming the second template keeps it selected.
            Add(app, "TP_Btn_AddTemplate", "Promo");
            Select(app, 1);
            // Select(app, 1) makes Promo the target of this rename instead of the first row.
            Add(app, "TP_Btn_RenameTemplate", "Sale");
            Assert.Equal(new[] { "Offer", "Sale" }, Templates(app));
            Assert.Equal("Sale", app.Ui(() => app.Get<ListView>("TP_ListViewMain_TemplatesList").SelectedItems.Cast<ListViewItem>().Single().Text));
        }

        [Fact]
        public void SelectingShowsSubjectAndHtmlAndEditingSavesThem()
        {
            using var app = new AppHost().Licensed();
            Add(app, "TP_Btn_AddCategory", "News");
            Add(app, "TP_Btn_AddTemplate", "Welcome");
            Add(app, "TP_Btn_AddTemplate", "Offer");
            var editor = app.Get<WinFormHtmlEditor>("TP_WinEditor_TemplateEditor");
            app.Ui(() =>
            {
                app.Get<Control>("TP_TxtBx_SubjectLine").Text = "Hi {name}";
                editor.Controls[0].Text = "<p>Hi</p>"; // typed into the editor
            });
            // Moving to Offer must store Welcome's subject and body, which the database checks
            // below read.
            Select(app, 1);
            // A new template starts with the subject New Subject and the body New Template.
            Assert.Equal("New Subject|New Template", app.Ui(() => app.Get<Control>("TP_TxtBx_SubjectLine").Text + "|" + editor.BodyHtml));
            Select(app, 0);
            Assert.Equal("Hi {name}|<p>Hi</p>", app.Ui(() => app.Get<Control>("TP_TxtBx_SubjectLine").Text + "|" + editor.BodyHtml));

            using var db = new DbWrapperTemplates();
            var saved = db.GetAllTemplates().First(t => t.TemplateName == "Welcome");
            // The stored full HTML wraps the typed body in html, head and body tags.
            Assert.Equal("<html><head></head><body><p>Hi</p></body></html>", saved.HtmlFull);
            Assert.Equal("Hi {name}", saved.Subject);
        }

        /// <summary>Clicks a button whose handler asks for a name, typing the name.</summary>
        internal static void Add(AppHost app, string button, string name)
        {
            // The answer is set before the click and reset to empty after it, so later clicks do
            // not reuse this name.
            app.InputAnswer = name;
            app.Click(button);
            app.InputAnswer = "";
        }

        /// <summary>
        /// Selection is changed on the UI thread, like every other control access here.
        /// </summary>
        private static void Select(AppHost app, int index) =>
            app.Ui(() => app.Get<ListView>("TP_ListViewMain_TemplatesList").Items[index].Selected = true);

        private static string[] Categories(AppHost app) =>
            app.Ui(() => app.Get<RadDropDownList>("TP_Combo_templateCategories").Items.Select(i => i.Text).ToArray());

        private static string[] BuilderTemplates(AppHost app) =>
            app.Ui(() => app.Get<RadListView>("CB_listview_Templates").Items.Select(i => i[0].ToString()).ToArray());

        private static string[] Templates(AppHost app) =>
            app.Ui(() => app.Get<ListView>("TP_ListViewMain_TemplatesList").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
    }
}
