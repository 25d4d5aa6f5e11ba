/*
 * Checks the DevExpressEx editors. It covers filling and reading a ComboBoxEdit from an enum, the
 * digits-only number box under real clicks, keys and pastes, and that XtraForm1 and
 * XtraUserControl1 open with their designed content. xUnit creates a new instance for each test,
 * so every test gets its own form at the screen origin, which Dispose closes afterwards.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpressEx;
using DevExpressEx.Inputs;
using Xunit;

namespace Tests
{
    public class EditorTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };

        public void Dispose()
        {
            this.form.Dispose();
        }

        [Fact]
        public void EnumComboListsValuesAndGivesChosenOne()
        {
            ComboBoxEdit combo = new ComboBoxEdit();
            combo.EnumDataSour<DayOfWeek>();
            // Every value must be listed in declaration order, and right after filling, ToEnum is
            // expected to give the first value, Sunday.
            Assert.Equal(Enum.GetValues(typeof(DayOfWeek)).Cast<object>(), combo.Properties.Items.Cast<object>());
            Assert.Equal(DayOfWeek.Sunday, combo.ToEnum<DayOfWeek>());
            // DayOfWeek counts from Sunday as 0, so index 3 is Wednesday.
            combo.SelectedIndex = 3;
            Assert.Equal(DayOfWeek.Wednesday, combo.ToEnum<DayOfWeek>());
            // An enum with no values must make EnumDataSour throw ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => new ComboBoxEdit().EnumDataSour<EmptyEnum>());
        }

        private enum EmptyEnum
        {
        }

        [Fact]
        public void NumberBoxTakesOnlyDigits()
        {
            TextBoxNumber box = new TextBoxNumber();
            this.form.Controls.Add(box);
            this.form.Show();
            Ui.Click(box, new Point(5, 5));
            Ui.Chord('1');
            Ui.Chord('x');
            Ui.Chord('2');
            Assert.Equal("12", box.Text);
            // A paste holding any non-digit is refused as a whole rather than filtered: "3a"
            // leaves "12", while "34" is appended.
            box.Paste("3a");
            Assert.Equal("12", box.Text);
            box.Paste("34");
            Assert.Equal("1234", box.Text);
            // Setting Text is checked too: "-5" is refused because of its sign, while empty text
            // is accepted.
            box.Text = "-5";
            Assert.Equal("1234", box.Text);
            box.Text = "";
            Assert.Equal("", box.Text);
        }

        [Fact]
        public void FormAndUserControlOpen()
        {
            using (XtraForm1 dialog = new XtraForm1())
            {
                dialog.Show();
                Ui.Pump();
                Assert.True(dialog.Visible);
                // The form must hold exactly one control, and that control must be an SvgImageBox.
                Assert.IsType<SvgImageBox>(Assert.Single(dialog.Controls.Cast<Control>()));
            }
            XtraUserControl1 control = new XtraUserControl1();
            this.form.Controls.Add(control);
            this.form.Show();
            Ui.Pump();
            Assert.True(control.Visible);
            Assert.Equal(new Size(311, 150), control.Size);
        }
    }
}
