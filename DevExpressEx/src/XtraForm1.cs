/*
 * A form holding one SvgImageBox at a fixed position; InitializeComponent sets it up inside
 * BeginInit/EndInit and Suspend/ResumeLayout so the properties apply as one batch.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpressEx
{
    public class XtraForm1 : XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SvgImageBox svgImageBox1;

        public XtraForm1()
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
            svgImageBox1 = new DevExpress.XtraEditors.SvgImageBox();

            ((System.ComponentModel.ISupportInitialize)svgImageBox1).BeginInit();
            SuspendLayout();

            svgImageBox1.Location = new System.Drawing.Point(24, 40);
            svgImageBox1.Name = "svgImageBox1";
            svgImageBox1.Size = new System.Drawing.Size(135, 65);
            svgImageBox1.TabIndex = 0;
            svgImageBox1.Text = "svgImageBox1";

            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(298, 268);
            this.Controls.Add(svgImageBox1);
            this.Name = "XtraForm1";
            this.Text = "XtraForm1";

            ((System.ComponentModel.ISupportInitialize)svgImageBox1).EndInit();
            ResumeLayout(false);
        }
    }
}
