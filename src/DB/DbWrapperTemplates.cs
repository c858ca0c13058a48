/*
 * Keeps email templates grouped into categories in a second LiteDB file beside the executable,
 * with Categories and Templates collections in one database opened in the constructor. A
 * template's ParentId holds the Id of its category. GetAllTemplatesByParentId filters on that
 * link, and DeleteCategory uses it to remove a category's templates before the category itself.
 * Deletions are followed by a file compaction whose failures are ignored, and Dispose releases the
 * database and native memory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LiteDB;

namespace SuperEmailSender.DB
{
    /// <summary>
    /// Use one instance per unit of work and dispose it, so the database file is released.
    /// </summary>
    internal class DbWrapperTemplates : IDisposable
    {
        private readonly LiteDatabase _myTemplatesData;
        private bool _isDisposed;
        private IntPtr _nativeResource = Marshal.AllocHGlobal(100);

        public DbWrapperTemplates()
        {
            // The data folder must already exist next to the executable; LiteDB creates only the
            // file.
            var dbpath = Application.StartupPath + "\\data\\Template_data.db";
             // Shared mode opens the file per operation, so several wrappers can use it at once.
             _myTemplatesData = new LiteDatabase("Filename=" + dbpath + ";Connection=shared");
        }


        //------------------Categories----------------------------

        public void AddCategory(string name)
        {
            var templateCategories = _myTemplatesData.GetCollection<TemplateCategory>("Categories");
            var category = new TemplateCategory
            {
                CategoryName=name
            };
            // Insert fills in the category's Id, which templates then carry as their ParentId.
            templateCategories.Insert(category);
        }

        public void DeleteCategory(int id)
        {
            var templates = _myTemplatesData.GetCollection<EmailTemplate>("Templates");
            // Templates are removed before their category, so a failure between the two steps
            // leaves an empty category rather than templates whose ParentId names a deleted one.
            templates.DeleteMany(x => x.ParentId.Equals(id));
            var templateCategories = _myTemplatesData.GetCollection<TemplateCategory>("Categories");
            templateCategories.Delete(id);

            try
            {
                // Compacts the file after both deletes are applied; an exception here is
                // discarded, so the deletions stand even if compaction fails.
                _myTemplatesData.Rebuild();
            }
            catch { }

        }

        public TemplateCategory GetCategoryById(int catId)
        {
            var templateCategory = _myTemplatesData.GetCollection<TemplateCategory>("Categories");
            // Null when the Id is unknown.
            return templateCategory.FindById(catId);
        }

        public void UpdateCategoryName(string name, int id)
        {
            var templateCategory = _myTemplatesData.GetCollection<TemplateCategory>("Categories");
            // A null result for an unknown Id makes the next line throw NullReferenceException.
            var category = templateCategory.FindById(id);
            category.CategoryName = name;
            templateCategory.Update(category);
        }

        public IEnumerable<TemplateCategory> GetAllCategories()
        {
            var templateCategory = _myTemplatesData.GetCollection<TemplateCategory>("Categories");
            return templateCategory.FindAll();
        }

        //------------------Templates----------------------------

        public void AddTemplate(string name,string subject,string htmlBody,string htmlFull,int parentId)
        {
            var emailTemplates = _myTemplatesData.GetCollection<EmailTemplate>("Templates");
            var emailTemplate = new EmailTemplate
            {
                TemplateName=name,
                Subject=subject,
                HtmlBody=htmlBody,
                HtmlFull=htmlFull,
                ParentId=parentId
            };
            // Insert fills in the template's Id; parentId is stored unchecked, so it should be an
            // existing category's Id to show up under that category.
            emailTemplates.Insert(emailTemplate);
        }
        public void UpdateTemplateName(string name,int id)
        {
            var emailTemplates = _myTemplatesData.GetCollection<EmailTemplate>("Templates");
            // A null result for an unknown Id makes the assignment below throw.
            var emailTemplate = emailTemplates.FindById(id);

            emailTemplate.TemplateName = name;
            emailTemplates.Update(emailTemplate);
        }

        public void UpdateTemplateContent(string subject, string htmlBody, string htmlFull, int id)
        {
            var emailTemplates = _myTemplatesData.GetCollection<EmailTemplate>("Templates");
            var emailTemplate = emailTemplates.FindById(id);
            emailTemplate.Subject = subject;
            emailTemplate.HtmlBody = htmlBody;
            // Both HTML fields are replaced independently, and nothing here derives one from the
            // other.
            emailTemplate.HtmlFull = htmlFull;
            emailTemplates.Update(emailTemplate);
        }

        public void DeleteTemplate(int id)
        {
            var emailTemplates = _myTemplatesData.GetCollection<EmailTemplate>("Templates");
            emailTemplates.Delete(id);
            try
            {
                // Same ignored-failure compaction as in DeleteCategory.
                _myTemplatesData.Rebuild();
            }
            catch { }
        }

        public EmailTemplate GetTemplateById(int templateId)
        {
            var emailTemplates = _myTemplatesData.GetCollection<EmailTemplate>("Templates");
           var emailTemplate= emailTemplates.FindById(templateId);

            return emailTemplate;
        }

        public IEnumerable<EmailTemplate> GetAllTemplates()
        {
            var emailTemplates = _myTemplatesData.GetCollection<EmailTemplate>("Templates");
            return emailTemplates.FindAll();
        }
        public IEnumerable<EmailTemplate> GetAllTemplatesByParentId(int parentId)
        {
            var emailTemplates = _myTemplatesData.GetCollection<EmailTemplate>("Templates");
            // Yields an empty sequence when the category has no templates, unlike the ByParentId
            // lookups in DbWrapperSmtp, which throw on no match.
            return emailTemplates.Find(x => x.ParentId.Equals(parentId));
        }
        //------------------Classes------------------------
        public class TemplateCategory
        {
            /// <summary>
            /// Key filled in by LiteDB on Insert.
            /// </summary>
            public int Id { get; set; }
            public string CategoryName { get; set; }
        }

        public class EmailTemplate
        {
            public int Id { get; set; }
            public string TemplateName { get; set; }
            public string Subject { get; set; }
            public string HtmlBody { get; set; }
            public string HtmlFull { get; set; }
            /// <summary>
            /// Id of the owning TemplateCategory.
            /// </summary>
            public int ParentId{ get; set; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs once, closing the database only on the Dispose path and freeing the unmanaged block
        /// on either path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed) return;
            if (disposing)
            {
                _myTemplatesData.Dispose();
            }

            if (_nativeResource != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_nativeResource);
                _nativeResource = IntPtr.Zero;
            }
            _isDisposed = true;
        }

        ~DbWrapperTemplates()
        {
            // Reached only without a prior Dispose call.
            Dispose(false);
        }

    }
}
