// Stand-in for the SpiceLogic WinForms HTML editor control (SpiceLogic.WinHTMLEditor.WinForm),
// which NuGet does not serve here: a multi-line text box over the HTML source of the body. Only
// the members the project calls exist.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpiceLogic.WinHTMLEditor.WinForm
{
    /// <summary>
    /// Edits the HTML of a body as text. HtmlChanged is raised when the user edits it, not when
    /// code sets BodyHtml.
    /// </summary>
    public class WinFormHtmlEditor : UserControl
    {
        private readonly TextBox _source;
        private string _bodyHtml = string.Empty;
        private bool _settingInCode;

        public WinFormHtmlEditor()
        {
            _source = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                AcceptsReturn = true,
                AcceptsTab = true,
                Font = new Font(FontFamily.GenericMonospace, 9F)
            };
            _source.TextChanged += Source_TextChanged;
            Controls.Add(_source);
        }

        public event EventHandler HtmlChanged;

        /// <summary>The HTML inside the body.</summary>
        public string BodyHtml
        {
            get => _bodyHtml;
            set
            {
                _bodyHtml = value ?? string.Empty;
                _settingInCode = true;
                try
                {
                    _source.Text = _bodyHtml;
                }
                finally
                {
                    _settingInCode = false;
                }
            }
        }

        /// <summary>The body in a whole HTML document.</summary>
        public string DocumentHtml => "<html><head></head><body>" + _bodyHtml + "</body></html>";

        private void Source_TextChanged(object sender, EventArgs e)
        {
            if (_settingInCode) return;
            _bodyHtml = _source.Text;
            HtmlChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
