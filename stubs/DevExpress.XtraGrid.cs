// Stand-in for DevExpress.XtraGrid (DevExpress suite): a grid control on WinForms' DataGridView, in
// virtual mode, whose GridView shows the bound list with the view's columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        private object dataSource;

        public GridControl()
        {
            this.VirtualMode = true;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.MultiSelect = false;
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public BaseView MainView { get; set; }

        /// <summary>
        /// The list shown by the main view; setting it binds the view to the new list.
        /// </summary>
        public new object DataSource
        {
            get { return this.dataSource; }
            set
            {
                this.dataSource = value;
                this.MainView?.DataSourceChanged();
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// This carries no data in this stub, unlike DevExpress, whose arguments give the previous and
    /// the new focused row handle.
    /// </summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal abstract void DataSourceChanged();
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Holds only the mouse data here, whereas DevExpress's RowClickEventArgs also gives the
    /// clicked row handle and hit information.
    /// </summary>
    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }
    }

    public class GridOptionsView
    {
        private readonly GridView view;
        private bool showColumnHeaders = true;

        internal GridOptionsView(GridView view)
        {
            this.view = view;
        }

        /// <summary>
        /// There is no group panel here, so this is only kept.
        /// </summary>
        public bool ShowGroupPanel { get; set; }

        public bool ShowColumnHeaders
        {
            get { return this.showColumnHeaders; }
            set
            {
                this.showColumnHeaders = value;
                this.view.ApplyLayout();
            }
        }
    }

    /// <summary>
    /// Shows one row per item of the grid's DataSource (an IList) and the visible columns in
    /// VisibleIndex order. The focused row is kept as a handle into that list.
    /// </summary>
    public class GridView : BaseView
    {
        private GridControl grid;
        private int focusedRowHandle = -1;
        private object focusedRow;
        private bool updating;

        public GridView()
        {
            this.Columns = new GridColumnCollection(this);
            this.OptionsView = new GridOptionsView(this);
        }

        public event EventHandler<RowClickEventArgs> RowClick;

        public event EventHandler<FocusedRowChangedEventArgs> FocusedRowChanged;

        public event KeyEventHandler KeyDown;

        public event MouseEventHandler MouseUp;

        public string Name { get; set; }

        public GridColumnCollection Columns { get; }

        public GridOptionsView OptionsView { get; }

        /// <summary>
        /// Visible columns in display order; a column's VisibleIndex is its place here.
        /// </summary>
        internal List<GridColumn> Shown { get; } = new List<GridColumn>();

        public object DataSource
        {
            get { return this.grid?.DataSource; }
        }

        public GridControl GridControl
        {
            get { return this.grid; }
            set
            {
                this.grid = value;
                this.grid.CellValueNeeded += (sender, e) => e.Value = this.GetProperty(e.RowIndex, e.ColumnIndex)?.GetValue(this.List[e.RowIndex]);
                this.grid.CellValuePushed += (sender, e) => this.GetProperty(e.RowIndex, e.ColumnIndex)?.SetValue(this.List[e.RowIndex], e.Value);
                this.grid.CurrentCellChanged += (sender, e) =>
                {
                    if (!this.updating && this.grid.CurrentCell != null)
                    {
                        this.MoveFocus(this.grid.CurrentCell.RowIndex);
                    }
                };
                this.grid.CellMouseClick += (sender, e) =>
                {
                    if (e.RowIndex >= 0)
                    {
                        this.MoveFocus(e.RowIndex);
                        this.RowClick?.Invoke(this, new RowClickEventArgs(e));
                    }
                };
                this.grid.KeyDown += (sender, e) => this.KeyDown?.Invoke(this, e);
                this.grid.MouseUp += (sender, e) => this.MouseUp?.Invoke(this, e);
                this.ApplyLayout();
            }
        }

        public int FocusedRowHandle
        {
            get { return this.focusedRowHandle; }
            set
            {
                if (value >= 0 && value < this.List.Count)
                {
                    this.MoveFocus(value);
                }
            }
        }

        private IList List
        {
            // A DataSource that is not an IList, such as a DataTable, shows no rows in this stub,
            // while the DevExpress grid also binds IListSource sources such as DataTable.
            get { return this.DataSource as IList ?? new object[0]; }
        }

        public object GetFocusedRow()
        {
            return this.focusedRowHandle >= 0 && this.focusedRowHandle < this.List.Count ? this.List[this.focusedRowHandle] : null;
        }

        /// <summary>
        /// Shows the bound list again after it was changed in place; the focus stays on its handle,
        /// or on the last row when that handle is gone.
        /// </summary>
        public void RefreshData()
        {
            if (this.grid == null)
            {
                return;
            }
            int count = this.grid.Columns.Count == 0 ? 0 : this.List.Count;
            this.updating = true;
            this.grid.RowCount = count;
            this.updating = false;
            this.grid.Invalidate();
            this.MoveFocus(count == 0 ? -1 : Math.Max(0, Math.Min(this.focusedRowHandle, count - 1)));
        }

        internal override void DataSourceChanged()
        {
            if (this.Columns.Count == 0)
            {
                foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(this.DataSource))
                {
                    this.Columns.Add(new GridColumn { FieldName = property.Name, Visible = true });
                }
            }
            this.ApplyLayout();
            this.RefreshData();
        }

        /// <summary>
        /// Puts every column's settings on the grid: its cell kind for the bound field, caption,
        /// width, read-only state, alignment and place.
        /// </summary>
        internal void ApplyLayout()
        {
            if (this.grid == null)
            {
                return;
            }
            this.updating = true;
            this.grid.ColumnHeadersVisible = this.OptionsView.ShowColumnHeaders;
            PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(this.DataSource);
            foreach (GridColumn column in this.Columns)
            {
                PropertyDescriptor property = properties.Find(column.FieldName ?? "", false);
                bool check = property?.PropertyType == typeof(bool);
                if (column.Column == null || column.Column is DataGridViewCheckBoxColumn != check)
                {
                    if (column.Column != null)
                    {
                        this.grid.Columns.Remove(column.Column);
                    }
                    column.Column = check ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                    column.Column.Tag = column;
                    // Header clicks never sort in this stub, whereas a DevExpress grid column
                    // sorts on a header click by default.
                    column.Column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    this.grid.Columns.Add(column.Column);
                }
                column.Column.ValueType = property?.PropertyType;
                column.Column.HeaderText = string.IsNullOrEmpty(column.Caption) ? column.FieldName : column.Caption;
                column.Column.Width = column.Width;
                column.Column.ReadOnly = !column.OptionsColumn.AllowEdit || !column.OptionsColumn.AllowFocus;
                column.Column.DefaultCellStyle.Alignment = Align(column.AppearanceCell);
                column.Column.HeaderCell.Style.Alignment = Align(column.AppearanceHeader);
                column.Column.Visible = this.Shown.Contains(column);
            }
            // Mono's DataGridView renumbers display indexes after each change without shifting the
            // others, so the columns are moved to the end one after the other, in display order.
            foreach (GridColumn column in this.Shown.Concat(this.Columns.Except(this.Shown)))
            {
                column.Column.DisplayIndex = this.grid.Columns.Count;
            }
            this.updating = false;
        }

        private static DataGridViewContentAlignment Align(GridAppearance appearance)
        {
            if (!appearance.Options.UseTextOptions)
            {
                return DataGridViewContentAlignment.NotSet;
            }
            switch (appearance.TextOptions.HAlignment)
            {
                case HorzAlignment.Near:
                    return DataGridViewContentAlignment.MiddleLeft;
                case HorzAlignment.Center:
                    return DataGridViewContentAlignment.MiddleCenter;
                case HorzAlignment.Far:
                    return DataGridViewContentAlignment.MiddleRight;
                default:
                    return DataGridViewContentAlignment.NotSet;
            }
        }

        private PropertyDescriptor GetProperty(int rowIndex, int columnIndex)
        {
            if (rowIndex >= this.List.Count)
            {
                return null;
            }
            GridColumn column = (GridColumn)this.grid.Columns[columnIndex].Tag;
            return TypeDescriptor.GetProperties(this.List[rowIndex]).Find(column.FieldName ?? "", false);
        }

        /// <summary>
        /// Focuses the row with that handle and its first visible cell; FocusedRowChanged fires
        /// when the handle or the item under it changed.
        /// </summary>
        private void MoveFocus(int handle)
        {
            DataGridViewColumn first = this.Shown.FirstOrDefault()?.Column;
            if (handle >= 0 && first != null && this.grid.CurrentCell?.RowIndex != handle)
            {
                this.updating = true;
                this.grid.CurrentCell = this.grid[first.Index, handle];
                this.updating = false;
            }
            object row = handle >= 0 ? this.List[handle] : null;
            if (handle != this.focusedRowHandle || row != this.focusedRow)
            {
                this.focusedRowHandle = handle;
                this.focusedRow = row;
                this.FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs());
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>
    /// Settings of one column; a change puts the column's settings on the grid again.
    /// </summary>
    public abstract class ColumnSettings
    {
        private readonly GridColumn column;

        internal ColumnSettings(GridColumn column)
        {
            this.column = column;
        }

        protected void Set<TValue>(ref TValue field, TValue value)
        {
            field = value;
            this.column.Changed();
        }
    }

    public class ColumnOptions : ColumnSettings
    {
        private bool allowEdit = true;
        private bool allowFocus = true;

        internal ColumnOptions(GridColumn column) : base(column)
        {
        }

        public bool AllowEdit
        {
            get { return this.allowEdit; }
            set { this.Set(ref this.allowEdit, value); }
        }

        public bool AllowFocus
        {
            get { return this.allowFocus; }
            set { this.Set(ref this.allowFocus, value); }
        }
    }

    public class TextOptions : ColumnSettings
    {
        private HorzAlignment hAlignment;

        internal TextOptions(GridColumn column) : base(column)
        {
        }

        public HorzAlignment HAlignment
        {
            get { return this.hAlignment; }
            set { this.Set(ref this.hAlignment, value); }
        }
    }

    public class AppearanceOptions : ColumnSettings
    {
        private bool useTextOptions;

        internal AppearanceOptions(GridColumn column) : base(column)
        {
        }

        public bool UseTextOptions
        {
            get { return this.useTextOptions; }
            set { this.Set(ref this.useTextOptions, value); }
        }
    }

    public class GridAppearance
    {
        internal GridAppearance(GridColumn column)
        {
            this.TextOptions = new TextOptions(column);
            this.Options = new AppearanceOptions(column);
        }

        public TextOptions TextOptions { get; }

        public AppearanceOptions Options { get; }
    }

    /// <summary>
    /// One column of a GridView, shown by a DataGridView column once it joins a view; every
    /// setting also takes effect when made before that.
    /// </summary>
    public class GridColumn : Component
    {
        private string fieldName;
        private string caption;
        private int width = 75;
        private int visibleIndex = -1;

        public GridColumn()
        {
            this.OptionsColumn = new ColumnOptions(this);
            this.AppearanceCell = new GridAppearance(this);
            this.AppearanceHeader = new GridAppearance(this);
        }

        public ColumnOptions OptionsColumn { get; }

        public GridAppearance AppearanceCell { get; }

        public GridAppearance AppearanceHeader { get; }

        internal GridView View { get; private set; }

        internal DataGridViewColumn Column { get; set; }

        public string FieldName
        {
            get { return this.fieldName; }
            set
            {
                this.fieldName = value;
                this.Changed();
            }
        }

        public string Caption
        {
            get { return this.caption; }
            set
            {
                this.caption = value;
                this.Changed();
            }
        }

        public int Width
        {
            get { return this.width; }
            set
            {
                this.width = value;
                this.Changed();
            }
        }

        public bool Visible
        {
            get { return this.VisibleIndex >= 0; }
            set { this.VisibleIndex = value ? (this.Visible ? this.VisibleIndex : int.MaxValue) : -1; }
        }

        /// <summary>
        /// The column's place among the visible ones, -1 when hidden; setting it shows the column
        /// there and moves the others along.
        /// </summary>
        public int VisibleIndex
        {
            get { return this.View != null ? this.View.Shown.IndexOf(this) : this.visibleIndex; }
            set
            {
                this.visibleIndex = value;
                this.View?.Shown.Remove(this);
                if (value >= 0)
                {
                    this.View?.Shown.Insert(Math.Min(value, this.View.Shown.Count), this);
                }
                this.Changed();
            }
        }

        /// <summary>
        /// Joins the view, taking the place among its visible columns that was set before.
        /// </summary>
        internal void Join(GridView view)
        {
            int index = this.visibleIndex;
            this.View = view;
            this.VisibleIndex = index;
        }

        internal void Changed()
        {
            this.View?.ApplyLayout();
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        /// <summary>
        /// The column of that field, or null.
        /// </summary>
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(column => column.FieldName == fieldName); }
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns)
            {
                this.Add(column);
            }
        }

        protected override void InsertItem(int index, GridColumn column)
        {
            base.InsertItem(index, column);
            column.Join(this.view);
        }
    }
}
