/*
 * A grid column that, when constructed, centers its cell and header text, blocks editing and
 * focus, and makes itself visible. The write-only HAlignment and AllowEdit properties each set a
 * pair of related options in one assignment.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpressEx.Grids
{
    public  class GridColumnEx: DevExpress.XtraGrid.Columns.GridColumn
    {
        private IContainer components = null;

        public GridColumnEx()
        {
            InitializeComponent();
            HAlignment = HorzAlignment.Center;
            AllowEdit = false;
            this.Visible = true;

        }
        /// <summary>
        /// 设置列的横向对其方式
        /// </summary>
        public HorzAlignment HAlignment
        {
            set
            {
                this.AppearanceCell.TextOptions.HAlignment = value;
                // UseTextOptions has to be on for the alignment in these text options to be
                // applied.
                this.AppearanceCell.Options.UseTextOptions = true;
                this.AppearanceHeader.TextOptions.HAlignment = value;
                this.AppearanceHeader.Options.UseTextOptions = true;
            }
        }
        /// <summary>
        /// 设置这一列能否被编辑
        /// </summary>
        public bool AllowEdit
        {
            set
            {
                OptionsColumn.AllowEdit = value;
               // Focus is tied to editing, so a read-only column also keeps the cell cursor out.
               OptionsColumn.AllowFocus=value;
            }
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
