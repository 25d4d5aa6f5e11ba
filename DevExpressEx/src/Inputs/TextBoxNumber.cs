/*
 * A text editor that uses a regular-expression mask to accept only digits 0 to 9, set up in the
 * constructor after the designer components.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;

namespace DevExpressEx.Inputs
{
    public  class TextBoxNumber: DevExpress.XtraEditors.TextEdit
    {
        private IContainer components = null;

        public TextBoxNumber()
        {
            InitializeComponent();
            // The pattern allows zero or more digits, so an empty value is accepted while signs,
            // separators and letters are refused.
            Properties.Mask.EditMask = "[0-9]*";
            Properties.Mask.MaskType = MaskType.RegEx;
        }

        #region ################  Component Designer generated code #################

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
