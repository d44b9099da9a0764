/*
 * Builds the test window: a flow panel holding two grids, orders and customers, each with Id and
 * Name columns and five rows such as "orders 1". Below them is a gradient button docked at the
 * bottom. Its click opens a DataGridViewStylerDialog aimed at the whole form, shown modally with
 * the form as owner and disposed once it closes.
 */
using System;
using System.Windows.Forms;

namespace TestApp
{
    static class Program
    {
        /// <summary>
        /// Opens a form with two grids and a button that restyles them through the dialog.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(CreateMainForm());
        }

        internal static Form CreateMainForm()
        {
            var form = new Form { Name = "MainForm", Text = "TestApp", ClientSize = new System.Drawing.Size(640, 420) };
            var grids = new FlowLayoutPanel { Name = "grids", Dock = DockStyle.Fill };
            foreach (var name in new[] { "orders", "customers" })
            {
                var grid = new DataGridView { Name = name, Size = new System.Drawing.Size(300, 340) };
                grid.Columns.Add("id", "Id");
                grid.Columns.Add("name", "Name");
                for (int i = 1; i <= 5; i++)
                    grid.Rows.Add(i, name + " " + i);
                grids.Controls.Add(grid);
            }
            var style = new Siticone.Desktop.UI.WinForms.SiticoneGradientButton { Name = "style", Text = "Style grids...", Dock = DockStyle.Bottom, Height = 32 };
            style.Click += (s, e) =>
            {
                using (var dialog = new DataGridViewStylerDialog { myControl = form })
                    dialog.ShowDialog(form);
            };
            // The panel goes in before the button, so the button is last in the collection and
            // WinForms docks it first along the bottom; the Fill panel then takes the space that
            // is left.
            form.Controls.Add(grids);
            form.Controls.Add(style);
            return form;
        }
    }
}
