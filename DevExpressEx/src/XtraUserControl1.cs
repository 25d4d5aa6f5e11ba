/*
 * An empty user control whose designer code only sets font-based scaling, its name and a 311 by
 * 150 size; components is never assigned, so Dispose releases nothing extra.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpressEx
{
    public class XtraUserControl1 : XtraUserControl
    {
       
        private System.ComponentModel.IContainer components = null;

        public XtraUserControl1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "XtraUserControl1";
            Size = new Size(311, 150);
            ResumeLayout(false);
        }
    }
}
