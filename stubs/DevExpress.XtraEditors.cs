// Stand-in for DevExpress.XtraEditors (DevExpress suite): forms and editors on their WinForms counterparts.
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType
    {
        None,
        RegEx
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    public class XtraUserControl : UserControl
    {
    }

    /// <summary>
    /// A blank image box; PictureBox already gives it ISupportInitialize.
    /// </summary>
    public class SvgImageBox : PictureBox
    {
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }

        public MaskType MaskType { get; set; }
    }

    public class TextEditProperties
    {
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    /// <summary>
    /// Text box whose text, with a RegEx mask, always matches the whole EditMask: an edit that
    /// would break it, typed, pasted or set, is undone before anyone sees it.
    /// </summary>
    public class TextEdit : TextBox
    {
        private string validText = "";

        public TextEditProperties Properties { get; } = new TextEditProperties();

        protected override void OnTextChanged(EventArgs e)
        {
            MaskProperties mask = this.Properties.Mask;
            if (mask.MaskType == MaskType.RegEx && !Regex.IsMatch(this.Text, "^(?:" + mask.EditMask + ")$"))
            {
                int caret = Math.Max(0, this.SelectionStart - this.Text.Length + this.validText.Length);
                this.Text = this.validText;
                this.SelectionStart = Math.Min(caret, this.validText.Length);
                return;
            }
            this.validText = this.Text;
            base.OnTextChanged(e);
        }
    }

    public class ComboBoxProperties
    {
        private readonly ComboBox owner;

        public ComboBoxProperties(ComboBox owner)
        {
            this.owner = owner;
        }

        public ComboBox.ObjectCollection Items
        {
            get { return this.owner.Items; }
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            this.Properties = new ComboBoxProperties(this);
        }

        public ComboBoxProperties Properties { get; }
    }
}
