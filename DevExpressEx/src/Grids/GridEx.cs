/*
 * Shows rows of a List<T> in one grid view and uses each row's Checked flag as the control's own
 * selection. Reads and changes treat the view's DataSource as that list and then refresh the view;
 * AddDatas and RefDatas move the work to the UI thread. If multiple choice is on at load, clicks,
 * Ctrl+click, Ctrl+A and focus changes update the flags. SetColumnsVis picks the shown columns and
 * captions and queues their order with BeginInvoke. A right click with no modifier keys opens the
 * optional popup menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpressEx.Grids
{
    /// <summary>
    /// T must derive from GridExData so the selection code can read and set each row's Checked
    /// flag.
    /// </summary>
    public  class GridEx<T>: DevExpress.XtraEditors.XtraUserControl where T : GridExData
    {       
        /// <summary>
        /// Set by the caller; when null, a right click shows nothing.
        /// </summary>
        public PopupMenu PoupMenuEx;
        private IContainer components = null;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;

        /// <summary>
        /// 显示表格列头。
        /// </summary>
        public bool ExShowColumnHeaders { set => this.gridView1.OptionsView.ShowColumnHeaders = value; }

        /// <summary>
        /// 是否启用多选。
        /// </summary>
        public bool ExMultipleChoice { get; set; } = true;

        public GridEx()
        {
            InitializeComponent();
            // The multiple-choice handlers are attached on Load rather than here, so
            // ExMultipleChoice can still be changed after construction.
            this.Load += GridEx_Load;
            // View is only usable after InitializeComponent has created gridView1, so this
            // subscription must follow it.
            View.MouseUp += View_MouseUp;

        }

        public void AddColumns(GridColumn[] columnExs)
        {
            gridView1.Columns.AddRange(columnExs);
        }

        void View_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a plain right-button release opens the menu, at the current screen cursor
            // position.
            if (e.Button == MouseButtons.Right && ModifierKeys == Keys.None)
            {
                if (PoupMenuEx != null)
                {
                    PoupMenuEx.ShowPopup(Cursor.Position);
                }
            }
        }

        void GridEx_Load(object sender, EventArgs e)
        {
            // With multiple choice off, none of the handlers below are attached, so clicks, focus
            // changes and Ctrl+A leave Checked unchanged.
            if (ExMultipleChoice == false)
            {
                return;
            }
            gridView1.RowClick += GridView1_RowClick;
            gridView1.FocusedRowChanged += GridView1_FocusedRowChanged;
            gridView1.KeyDown += GridView1_KeyDown;
        }

        private void GridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Control == true)
            {
                this.CheckAllDatas();
            }
        }

        /// <summary>
        /// 表格的Grid
        /// </summary>
        public DevExpress.XtraGrid.GridControl Grid
        {
            get { return this.gridControl1; }
        }

        /// <summary>
        /// 表格的view
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView View
        {
            get { return this.gridView1; }
        }

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="data"></param>
        public void AddData(T data)
        {
            this.AddDatas(new List<T> { data });
        }


        /// <summary>
        /// 向现有的数据中添加数据
        /// </summary>
        /// <param name="datas"></param>
        public void AddDatas(List<T> datas)
        {
            // From another thread the whole add runs on the UI thread, so a source that an earlier
            // add queued is already set when the next add looks for it.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => this.AddDatas(datas)));
                return;
            }
            // With no source yet, the given list itself becomes the data source rather than being
            // appended to an empty copy.
            if (this.Grid.DataSource == null)
            {
                this.SetDatas(datas);
                return;
            }
            // GetAllDatas hands back the live source list here, so AddRange grows it in place and
            // RefDatas makes the view show the new rows.
            this.GetAllDatas().AddRange(datas);
            this.RefDatas();
        }

        /// <summary>
        /// 获取当前选择的数据
        /// </summary>
        public T GetFocusedData
        {
            set
            {
                T data = this.GetFocusedData;
                if (data != null)
                {
                    this.RefDatas();
                }
            }
            get
            {
                // Yields null when GetFocusedRow returns null, for example when no row is focused.
                return (T)this.gridView1.GetFocusedRow();
            }
        }

        /// <summary>
        /// 获取有选中状态的数据
        /// </summary>
        /// <returns></returns>
        public List<T> GetCheckedDatas()
        {
            // The cast requires DataSource to be a List<T>; any other source type throws
            // InvalidCastException.
            List<T> datas = (List<T>)this.gridView1.DataSource;
            if (datas == null)
            {
                // No source gives an empty list, so CheckedRowCount reads 0.
                return new List<T>();
            }
            List<T> findDatas = datas.FindAll(a => a.Checked == true);
            if (findDatas == null)
            {
                findDatas = new List<T>();
            }
            return findDatas;
        }

        /// <summary>
        /// 完全替换原有的数据，我们不推荐使用此方法设置数据
        /// </summary>
        /// <param name="obj"></param>
        public void SetDatas(object obj)
        {
            // From another thread BeginInvoke only queues the assignment, so DataSource may still
            // hold the old value when this returns.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    this.gridControl1.DataSource = obj;
                }));
            }
            else
            {
                this.gridControl1.DataSource = obj;
            }
        }


        /// <summary>
        /// 获取表格所有的数据
        /// </summary>
        /// <returns></returns>
        public List<T> GetAllDatas()
        {
            List<T> datas = (List<T>)this.gridView1.DataSource;
            if (datas == null)
            {
                // This empty list is not attached to the grid, so adding to it changes nothing
                // shown; AddDatas checks for a null source first for this reason.
                return new List<T>();
            }
            return datas;
        }

        /// <summary>
        /// 数据总数
        /// </summary>
        public int RowCount
        {
            get
            {
                // Counts the source list, not the rows the view currently shows.
                return this.GetAllDatas().Count;
            }
        }

        /// <summary>
        /// 选中的数据总数
        /// </summary>
        public int CheckedRowCount
        {
            get
            {
                return this.GetCheckedDatas().Count;
            }
        }

        /// <summary>
        /// 删除选中的数据
        /// </summary>
        public void DeleteCheckRow()
        {
            List<T> datas = this.GetAllDatas();
            if (datas != null)
            {
                // Iterates a ToArray copy because removing from a List while enumerating it throws
                // InvalidOperationException.
                foreach (var item in datas.ToArray())
                {
                    if (item.Checked == true)
                    {
                        datas.Remove(item);
                    }
                }
                this.RefDatas();
            }
        }

        /// <summary>
        /// 删除选中的行
        /// </summary>
        public void DeleteFocusedRow()
        {
            List<T> datas = this.GetAllDatas();
            T data = this.GetFocusedData;
            if (data != null && datas != null)
            {
                // Remove drops the first element equal to the focused row, compared by reference
                // unless T overrides Equals.
                datas.Remove(data);
                this.RefDatas();
            }
        }

        /// <summary>
        /// When focus lands on a row while no row is checked, that row gets checked; if some row is
        /// already checked, nothing changes.
        /// </summary>
        void GridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (this.gridView1.GetFocusedRow() is T newData)
            {
                List<T> datas = (List<T>)this.gridView1.DataSource;
                if (datas.FindAll(a => a.Checked == true).Count == 0)//一个都没选中，默认选中
                {
                    newData.Checked = true;
                    // RefreshData makes the view redraw the changed Checked value.
                    this.gridView1.RefreshData();
                }
            }
        }

        /// <summary>
        /// A plain left click leaves only the clicked row checked; Ctrl+click toggles just that
        /// row. Right and middle clicks are ignored.
        /// </summary>
        void GridView1_RowClick(object sender, RowClickEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            if (this.gridView1.GetFocusedRow() is T focusedData)
            {
                List<T> datas = (List<T>)this.gridView1.DataSource;

                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)//如果是按住ctrl选定
                {
                    focusedData.Checked = !focusedData.Checked;
                }
                else//常规选定
                {
                    foreach (var item in datas)
                    {
                        if (item.Checked == true)
                        {
                            item.Checked = false;
                        }
                    }
                    focusedData.Checked = true;
                }

                if (datas.FindAll(a => a.Checked == true).Count == 0)//一个都没选中，默认选中
                {
                    // For example, with rows A and C checked, a Ctrl+click on C leaves only A;
                    // with only A checked, a Ctrl+click on A unchecks it and this line checks it
                    // again.
                    focusedData.Checked = true;
                }
                this.gridView1.RefreshData();
            }
        }

        /// <summary>
        /// 选中所有数据
        /// </summary>
        public void CheckAllDatas()
        {
            // With no source set the cast yields null and nothing happens.
            List<T> datas = (List<T>)this.gridView1.DataSource;
            if (datas != null)
            {
                foreach (var item in datas)
                {
                    if (item.Checked == false)
                    {
                        item.Checked = true;
                    }
                }
                this.RefDatas();
            }
        }

        /// <summary>
        /// 刷新列表数据状态，修改后可第一时间看到效果
        /// </summary>
        public void RefDatas()
        {
            // Invoke waits until the refresh has run on the UI thread, unlike SetDatas, which only
            // queues its change.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.View.RefreshData();
                }));
            }
            else
            {
                this.View.RefreshData();
            }
        }

        /// <summary>
        /// 将新添加数据变成选中状态
        /// </summary>
        public void SetNewAddRowChecked()
        {
            // Focus goes to the last row (with 5 rows, handle 4), and that row is checked.
            this.View.FocusedRowHandle = RowCount - 1;
            // Row handles follow the view's displayed order, so this is the newest item only when
            // the view is neither sorted nor filtered.
            T data = this.GetFocusedData;
            // When no row is focused, nothing is checked.
            if (data != null)
            {
                data.Checked = true;
                this.RefDatas();
            }
        }

        /// <summary>
        /// 设置编辑模式，如果允许编辑，则整个表格内容都允许编辑
        /// </summary>
        /// <param name="isEdit"></param>
        public void SetEditModel(bool isEdit)
        {
            // Only columns present now are changed; columns added later keep their own options.
            for (int i = 0; i < this.View.Columns.Count; i++)
            {
                // AllowFocus is set together with AllowEdit, as GridColumnEx.AllowEdit does, so
                // read-only columns cannot take focus.
                this.View.Columns[i].OptionsColumn.AllowFocus = isEdit;
                this.View.Columns[i].OptionsColumn.AllowEdit = isEdit;
            }
        }

        /// <summary>
        /// 设置所有列的横向对其方式
        /// </summary>
        public void SetAllColumnHorzAlignment(HorzAlignment value)
        {
            // Applies the same four settings as SetColumnHorzAlignment to each column present now.
            for (int i = 0; i < this.View.Columns.Count; i++)
            {
                this.View.Columns[i].AppearanceCell.TextOptions.HAlignment = value;
                this.View.Columns[i].AppearanceCell.Options.UseTextOptions = true;
                this.View.Columns[i].AppearanceHeader.TextOptions.HAlignment = value;
                this.View.Columns[i].AppearanceHeader.Options.UseTextOptions = true;
            }
        }

        /// <summary>
        /// 设置列的横向对其方式
        /// </summary>
        public void SetColumnHorzAlignment(GridColumn column, HorzAlignment value)
        {
            column.AppearanceCell.TextOptions.HAlignment = value;
            // UseTextOptions has to be on for the alignment in these text options to be used.
            column.AppearanceCell.Options.UseTextOptions = true;
            column.AppearanceHeader.TextOptions.HAlignment = value;
            column.AppearanceHeader.Options.UseTextOptions = true;
        }

        /// <summary>
        /// 设置列显示情况
        /// </summary>
        /// <param name="values">显示列的字段名与其对应中文注释，如果设置为null则以默认注释显示</param>
        /// <param name="isSetColumnHorzAlignment">是否自动设置列的横向对其方式，默认true</param>
        /// <param name="isEdit">表格是否允许编辑</param>
        public void SetColumnsVis(Dictionary<string, string> values, bool isSetColumnHorzAlignment = true, bool isEdit = false, bool isShowChecked = true)
        {
            // Hides every column first, so only the keys in values end up shown, with the Checked
            // column first unless isShowChecked is false.
            for (int i = 0; i < this.View.Columns.Count; i++)
            {
                this.View.Columns[i].Visible = false;
                // Editing follows isEdit for every column, but focus is only switched off; with
                // isEdit true each column keeps its current focus setting.
                this.View.Columns[i].OptionsColumn.AllowEdit = isEdit;
                if (isEdit == false)
                {
                    this.View.Columns[i].OptionsColumn.AllowFocus = isEdit;
                }
            }
            int index = 0;
            // If a column is bound to the Checked field, its placement, 20-pixel width and caption
            // are queued, and the other shown columns start at index 1.
            if (this.View.Columns.ToList().Find(it => it.FieldName.Equals("Checked")) != null)
            {
                // BeginInvoke runs these steps after this method returns, in the order they were
                // queued.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    // A VisibleIndex of -1 hides the column.
                    this.View.Columns["Checked"].VisibleIndex = isShowChecked ? 0 : -1;
                    this.View.Columns["Checked"].Width = 20;
                    this.View.Columns["Checked"].Caption = "...";
                }));
                index = 1;
            }
            // For example, with a Checked column and values {Name, Age}, Checked ends at 0, Name
            // at 1, Age at 2, and all other columns stay hidden.
            foreach (var item in values)
            {
                // Keys with no matching column give null and are skipped.
                GridColumn column = View.Columns[item.Key];
                if (column != null)
                {
                    column.Visible = true;
                    if (item.Value != null)
                    {
                        column.Caption = item.Value;
                    }

                    if (column.FieldName != "Checked")//核心列始终在第一列，也是我们最需要关注的内容列
                    {
                        // Copied into a local so each queued lambda gets its own index; capturing
                        // index itself would give every column the final value.
                        int visibleIndex = index;
                        this.BeginInvoke(new MethodInvoker(() =>
                        {
                            column.VisibleIndex = visibleIndex;
                        }));
                        index++;
                    }
                    else
                    {
                        // Hiding is queued as well, so it runs after the queued step that places
                        // the Checked column.
                        if (isShowChecked == false)
                        {
                            this.BeginInvoke(new MethodInvoker(() =>
                            {
                                column.Visible = false;
                            }));
                        }
                    }
                    // Centering, when requested, covers only the columns named in values.
                    if (isSetColumnHorzAlignment == true)
                    {
                        this.SetColumnHorzAlignment(column, HorzAlignment.Center);
                    }
                }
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

        /// <summary>
        /// Builds one grid control docked to fill this control, with gridView1 as its main view and
        /// the group panel hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();

            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();

            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(482, 219);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			this.gridView1});

            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Name = "GridEx";
            this.Size = new System.Drawing.Size(482, 219);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
