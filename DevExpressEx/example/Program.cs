/*
 * Builds one WinForms window that puts every DevExpressEx control on screen at once. A grid of
 * three Fruit rows takes up the middle of the window. Its popup menu items call the grid's delete,
 * check-all and add operations. The Show values button reads the grid counts, the chosen DayOfWeek
 * and the number box text at click time and writes them to a label. The column list and captions
 * are applied when the form loads, and Main then stays in the message loop until the window is
 * closed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpressEx.Grids;
using DevExpressEx.Inputs;

namespace DevExpressEx.Example
{
    /// <summary>
    /// Only Name and Quantity are declared here; the Checked field that the first column binds to
    /// comes from GridExData.
    /// </summary>
    public class Fruit : GridExData
    {
        public string Name { get; set; }

        public int Quantity { get; set; }
    }

    /// <summary>
    /// One window with every control of the library: a grid of fruits with its right-click menu,
    /// a number box, an enum combo, the user control, and buttons to open the form and to show
    /// the current values.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WinForms needs a single-threaded apartment on the thread that runs Application.Run.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Form form = new Form { Text = "DevExpressEx example", Width = 640, Height = 480 };
            GridEx<Fruit> grid = new GridEx<Fruit> { Dock = DockStyle.Fill };
            grid.AddColumns(new GridColumn[]
            {
                new GridColumnEx { FieldName = "Checked" },
                new GridColumnEx { FieldName = "Name" },
                new GridColumnEx { FieldName = "Quantity" }
            });
            grid.SetDatas(new List<Fruit>
            {
                new Fruit { Name = "Apple", Quantity = 3 },
                new Fruit { Name = "Pear", Quantity = 5 },
                new Fruit { Name = "Plum", Quantity = 8 }
            });
            grid.PoupMenuEx = new PopupMenu();
            grid.PoupMenuEx.Items.Add("Delete checked rows", null, (sender, e) => grid.DeleteCheckRow());
            grid.PoupMenuEx.Items.Add("Delete focused row", null, (sender, e) => grid.DeleteFocusedRow());
            grid.PoupMenuEx.Items.Add("Check all rows", null, (sender, e) => grid.CheckAllDatas());
            grid.PoupMenuEx.Items.Add("Add a row", null, (sender, e) =>
            {
                // The name counts on from the current row count, so with the three starting rows
                // the first added row is "Fruit 4". SetNewAddRowChecked follows, as the grid tests
                // do after AddData.
                grid.AddData(new Fruit { Name = "Fruit " + (grid.RowCount + 1), Quantity = 1 });
                grid.SetNewAddRowChecked();
            });

            TextBoxNumber number = new TextBoxNumber { Width = 80 };
            ComboBoxEdit combo = new ComboBoxEdit();
            // Fills the combo with the DayOfWeek values; ToEnum later turns the chosen item back
            // into one.
            combo.EnumDataSour<DayOfWeek>();
            Button open = new Button { Text = "Open XtraForm1", AutoSize = true };
            open.Click += (sender, e) => new XtraForm1().Show();
            Label values = new Label { AutoSize = true };
            Button show = new Button { Text = "Show values", AutoSize = true };
            // Every value is read when the button is clicked, so the label reflects any menu
            // actions or edits made before it.
            show.Click += (sender, e) => values.Text = "rows " + grid.RowCount + ", checked " + grid.CheckedRowCount
                + ", day " + combo.ToEnum<DayOfWeek>() + ", number " + number.Text;

            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { number, combo, open, show, values });
            XtraUserControl1 user = new XtraUserControl1 { Dock = DockStyle.Bottom, BorderStyle = BorderStyle.FixedSingle };
            // WinForms docks the control with the highest index first. The user control and the
            // top panel therefore take the bottom and top edges, and the grid fills the space that
            // is left.
            form.Controls.AddRange(new Control[] { grid, top, user });
            // Name is headed Fruit and Quantity "How many"; going by the grid tests, the checked
            // column is placed first.
            form.Load += (sender, e) => grid.SetColumnsVis(new Dictionary<string, string> { { "Name", "Fruit" }, { "Quantity", "How many" } });
            // Blocks here until the form is closed.
            Application.Run(form);
        }
    }
}
