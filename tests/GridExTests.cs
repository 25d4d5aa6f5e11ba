/*
 * Drives a GridEx<Row> with real clicks and key chords on a shown 500 by 300 form. Each test
 * checks two things: the Checked and Name values of the bound Row objects, and the cells and
 * columns of the DataGridView beneath. The constructor puts a new grid on a new form for each
 * test, and Dispose closes that form. Parallel runs are turned off for the assembly, so no two of
 * these forms at the screen origin take input at the same time. The helpers bind numbered rows,
 * click inside a row's first visible cell and encode check marks as a string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpressEx.Grids;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Name and Age become the bound columns; Checked comes from GridExData.
    /// </summary>
    public class Row : GridExData
    {
        public string Name { get; set; }

        public int Age { get; set; }
    }

    public class GridExTests : IDisposable
    {
        private readonly Form form = new Form { ClientSize = new Size(500, 300), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
        private readonly GridEx<Row> grid = new GridEx<Row> { Dock = DockStyle.Fill };

        public GridExTests()
        {
            this.form.Controls.Add(this.grid);
        }

        public void Dispose()
        {
            this.form.Dispose();
        }

        /// <summary>
        /// Rows are named row0, row1, … with Age 20, 21, …. The list is returned so that tests can
        /// assert on the same objects the grid holds.
        /// </summary>
        private List<Row> Show(int count)
        {
            List<Row> rows = Enumerable.Range(0, count).Select(i => new Row { Name = "row" + i, Age = 20 + i }).ToList();
            this.form.Show();
            this.grid.SetDatas(rows);
            Ui.Pump();
            return rows;
        }

        private void ClickRow(int row, params int[] held)
        {
            GridControl control = this.grid.Grid;
            // Clicks 5 pixels in from the left of the row's first visible cell and halfway down
            // it, so the click lands inside that row.
            Rectangle cell = control.GetCellDisplayRectangle(control.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index, row, false);
            Ui.Click(control, new Point(cell.X + 5, cell.Y + cell.Height / 2), 1, held);
        }

        private string[] Headers()
        {
            // Sorting by DisplayIndex gives the on-screen order rather than the order of the
            // column collection.
            return this.grid.Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText).ToArray();
        }

        private DataGridViewColumn Shown(string header)
        {
            return this.grid.Grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == header);
        }

        private static string Checks(List<Row> rows)
        {
            // For example, rows 2 and 3 of four checked gives "--xx".
            return string.Concat(rows.Select(r => r.Checked ? "x" : "-"));
        }

        [Fact]
        public void ShowsRowsAddedAndRefreshed()
        {
            List<Row> rows = this.Show(2);
            this.grid.AddData(new Row { Name = "added" });
            this.grid.AddDatas(new List<Row> { new Row { Name = "more" } });
            rows[0].Name = "changed";
            this.grid.RefDatas();
            // AddData and AddDatas must append to the bound list itself, so the grid still returns
            // that same list, now with four items.
            Assert.Same(rows, this.grid.GetAllDatas());
            Assert.Equal(4, this.grid.RowCount);
            Assert.Equal(4, this.grid.Grid.RowCount);
            DataGridViewColumn name = this.Shown("Name");
            // The edited name appears in the cells only after RefDatas; positions 2 and 3 hold the
            // two added rows.
            Assert.Equal(new[] { "changed", "row1", "added", "more" }, Enumerable.Range(0, 4).Select(i => this.grid.Grid[name.Index, i].FormattedValue));
            this.ClickRow(1);
            Assert.Same(rows[1], this.grid.GetFocusedData);
        }

        [Fact]
        public void AddDatasWithoutSourceBindsTheGivenList()
        {
            this.form.Show();
            Ui.Pump();
            // Both AddData calls run on a pool thread while the UI thread keeps handling messages.
            // With no source bound beforehand, the grid is expected to end up showing both rows.
            Task task = Task.Run(() =>
            {
                this.grid.AddData(new Row());
                this.grid.AddData(new Row());
            });
            Thread.Sleep(300);
            while (!task.IsCompleted)
            {
                Application.DoEvents();
            }
            Ui.Pump();
            Assert.Equal(2, this.grid.Grid.RowCount);
            // After clearing with null, AddDatas must take the given list itself as the new
            // source.
            this.grid.SetDatas(null);
            List<Row> rows = new List<Row> { new Row() };
            this.grid.AddDatas(rows);
            Assert.Same(rows, this.grid.GetAllDatas());
            Assert.Equal(1, this.grid.Grid.RowCount);
        }

        [Fact]
        public void SetDatasAndRefDatasFromWorkerThread()
        {
            this.form.Show();
            Ui.Pump();
            List<Row> rows = new List<Row> { new Row(), new Row() };
            Thread worker = new Thread(() => this.grid.SetDatas(rows));
            worker.Start();
            worker.Join();
            // When the worker has finished, the grid still reports 0 rows; only after Ui.Pump does
            // it show 2.
            Assert.Equal(0, this.grid.RowCount);
            Ui.Pump();
            Assert.Equal(2, this.grid.Grid.RowCount);
            rows.Add(new Row());
            // The UI thread keeps handling messages instead of blocking on the task, which would
            // deadlock if RefDatas waited for the UI thread. The row added to the list in place
            // must then be shown.
            Task task = Task.Run(() => this.grid.RefDatas());
            while (!task.IsCompleted)
            {
                Application.DoEvents();
            }
            Assert.Equal(3, this.grid.Grid.RowCount);
        }

        [Fact]
        public void ClickChecksOnlyClickedRowAndCtrlClickToggles()
        {
            List<Row> rows = this.Show(4);
            // Showing the rows checks the first one (x---), and a plain click moves that single
            // check to the clicked row.
            Assert.Equal("x---", Checks(rows));
            this.ClickRow(2);
            Assert.Equal("--x-", Checks(rows));
            // A ControlL-held click adds a check without clearing others. Clicking row 3 again
            // this way unchecks it, but the following click on row 2, the only row still checked,
            // must leave it checked.
            this.ClickRow(3, Ui.ControlL);
            Assert.Equal("--xx", Checks(rows));
            Assert.Equal(new[] { rows[2], rows[3] }, this.grid.GetCheckedDatas());
            this.ClickRow(3, Ui.ControlL);
            this.ClickRow(2, Ui.ControlL);
            Assert.Equal("--x-", Checks(rows));
            Assert.Equal(1, this.grid.CheckedRowCount);
        }

        [Fact]
        public void FocusMoveChecksRowOnlyWhenNoneChecked()
        {
            List<Row> rows = this.Show(3);
            this.ClickRow(0);
            // After the first Ui.Down chord, row 1 is focused but the checks stay x--. Once row 0
            // is unchecked and refreshed, the next chord checks row 2, because no row was checked.
            Ui.Chord(Ui.Down);
            Assert.Same(rows[1], this.grid.GetFocusedData);
            Assert.Equal("x--", Checks(rows));
            rows[0].Checked = false;
            this.grid.RefDatas();
            Ui.Chord(Ui.Down);
            Assert.Equal("--x", Checks(rows));
        }

        [Fact]
        public void CtrlAAndCheckAllDatasCheckAll()
        {
            List<Row> rows = this.Show(3);
            this.ClickRow(1);
            // After the ControlL and 'a' chord every row must be checked; CheckAllDatas must do
            // the same from code.
            Ui.Chord(Ui.ControlL, 'a');
            Assert.Equal("xxx", Checks(rows));
            rows.ForEach(r => r.Checked = false);
            this.grid.CheckAllDatas();
            Assert.Equal(3, this.grid.CheckedRowCount);
        }

        [Fact]
        public void NewAddedRowIsCheckedWhenNoneIs()
        {
            List<Row> rows = this.Show(2);
            // With no row checked, SetNewAddRowChecked must check the row just added and focus it.
            rows[0].Checked = false;
            this.grid.AddData(new Row());
            this.grid.SetNewAddRowChecked();
            Assert.Equal("--x", Checks(rows));
            Assert.Same(rows[2], this.grid.GetFocusedData);
        }

        [Fact]
        public void WithoutMultipleChoiceCheckedIsLeftAlone()
        {
            // With ExMultipleChoice off, not even the first row is checked after Show. Clicks and
            // chords leave every row unchecked, while focus still moves to row 2.
            this.grid.ExMultipleChoice = false;
            List<Row> rows = this.Show(3);
            this.ClickRow(1);
            Ui.Chord(Ui.Down);
            Ui.Chord(Ui.ControlL, 'a');
            Assert.Equal("---", Checks(rows));
            Assert.Same(rows[2], this.grid.GetFocusedData);
        }

        [Fact]
        public void DeletesCheckedAndFocusedRows()
        {
            List<Row> rows = this.Show(4);
            // This plain click unchecks row 0 and checks row 1, and the ControlL click adds row 2.
            // DeleteCheckRow must remove both from the bound list, leaving row0 and row3.
            this.ClickRow(1);
            this.ClickRow(2, Ui.ControlL);
            this.grid.DeleteCheckRow();
            Assert.Equal(new[] { "row0", "row3" }, rows.Select(r => r.Name));
            this.ClickRow(0);
            this.grid.DeleteFocusedRow();
            Assert.Equal(new[] { "row3" }, rows.Select(r => r.Name));
            Assert.Equal(1, this.grid.Grid.RowCount);
        }

        [Fact]
        public void DeleteFocusedRowWithoutFocusDoesNothing()
        {
            this.form.Show();
            // With nothing bound, both deletes must leave the grid empty without throwing.
            this.grid.DeleteFocusedRow();
            this.grid.DeleteCheckRow();
            Assert.Equal(0, this.grid.RowCount);
        }

        [Fact]
        public void AddColumnsShowsCentredReadOnlyColumns()
        {
            // A GridColumnEx must come out read-only, with centred cell and header text and its
            // Caption as header; SetEditModel(true) then makes it editable.
            this.grid.AddColumns(new GridColumn[] { new GridColumnEx { FieldName = "Name", Caption = "Who" } });
            this.Show(1);
            DataGridViewColumn column = this.Shown("Who");
            Assert.Equal(new[] { "Who" }, this.Headers());
            Assert.True(column.ReadOnly);
            Assert.Equal(DataGridViewContentAlignment.MiddleCenter, column.DefaultCellStyle.Alignment);
            Assert.Equal(DataGridViewContentAlignment.MiddleCenter, column.HeaderCell.Style.Alignment);
            Assert.Equal("row0", this.grid.Grid[column.Index, 0].FormattedValue);
            this.grid.SetEditModel(true);
            Assert.False(column.ReadOnly);
        }

        [Fact]
        public void SetColumnsVisShowsListedColumnsInOrderWithCheckedFirst()
        {
            this.Show(1);
            // Listed fields must follow the checked column, headed "...", in dictionary order. A
            // null caption keeps the field name, and the unknown Missing field adds nothing.
            this.grid.SetColumnsVis(new Dictionary<string, string> { { "Age", "Years" }, { "Name", null }, { "Missing", "x" } });
            Ui.Pump();
            Assert.Equal(new[] { "...", "Years", "Name" }, this.Headers());
            Assert.Equal(DataGridViewContentAlignment.MiddleCenter, this.Shown("Years").DefaultCellStyle.Alignment);
            Assert.True(this.Shown("Name").ReadOnly);
            // With the flags false, true, false only Who stays visible, so the checked column is
            // hidden even though Checked is named.
            this.grid.SetColumnsVis(new Dictionary<string, string> { { "Name", "Who" }, { "Checked", null } }, false, true, false);
            Ui.Pump();
            Assert.Equal(new[] { "Who" }, this.Headers());
        }

        [Fact]
        public void AlignmentAndHeaderSettings()
        {
            this.Show(1);
            // Far must right-align every header; the later Near then left-aligns only the Age
            // cells, and Name keeps Far.
            this.grid.SetAllColumnHorzAlignment(HorzAlignment.Far);
            Assert.All(this.grid.Grid.Columns.Cast<DataGridViewColumn>(), c => Assert.Equal(DataGridViewContentAlignment.MiddleRight, c.HeaderCell.Style.Alignment));
            this.grid.SetColumnHorzAlignment(this.grid.View.Columns["Age"], HorzAlignment.Near);
            Assert.Equal(DataGridViewContentAlignment.MiddleLeft, this.Shown("Age").DefaultCellStyle.Alignment);
            Assert.Equal(DataGridViewContentAlignment.MiddleRight, this.Shown("Name").DefaultCellStyle.Alignment);
            this.grid.ExShowColumnHeaders = false;
            Assert.False(this.grid.Grid.ColumnHeadersVisible);
        }

        [Fact]
        public void RightClickWithoutModifiersShowsPopupMenu()
        {
            this.grid.PoupMenuEx = new PopupMenu();
            this.grid.PoupMenuEx.Items.Add("Delete");
            this.Show(2);
            // The click with ControlL held must not open the menu. The same click without it opens
            // the menu with its corner at that point in screen coordinates.
            Ui.Click(this.grid.Grid, new Point(50, 50), 3, Ui.ControlL);
            Assert.False(this.grid.PoupMenuEx.Visible);
            Ui.Click(this.grid.Grid, new Point(50, 50), 3);
            Assert.True(this.grid.PoupMenuEx.Visible);
            Assert.Equal(this.grid.Grid.PointToScreen(new Point(50, 50)), this.grid.PoupMenuEx.Location);
            // Closes the menu so it does not stay open after the test.
            this.grid.PoupMenuEx.Close();
        }
    }
}
