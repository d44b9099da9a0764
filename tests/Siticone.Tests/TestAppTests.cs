/*
 * Builds the test application's main form and drives its DataGridView styler dialog. The tests
 * check that the dialog lists the grids found in the form's grids container and applies the chosen
 * style only to checked grids. Heights must stay within the grids' own limits. Both tests wait
 * until the dialog's Appearance is set before touching its controls.
 */
using TestApp;

namespace Siticone.Tests
{
    public class TestAppTests
    {
        [Fact]
        public void StylerDialogListsTheGridsAndStylesOnlyTheCheckedOnes()
        {
            using (var form = Program.CreateMainForm())
            {
                form.Show();
                var grids = form.Controls.Find("grids", false)[0].Controls.OfType<DataGridView>().ToArray();
                using (var dialog = new DataGridViewStylerDialog { myControl = form })
                {
                    dialog.Show(form);
                    Poll(() => dialog.Appearance != null);
                    var list = dialog.Controls.OfType<CheckedListBox>().Single();
                    // Each item is named container then grid, in the order the grids were found.
                    Assert.Equal(new[] { "grids.orders", "grids.customers" }, list.Items.Cast<string>());

                    // With customers unchecked, pressing OK must paint the header colour on orders
                    // alone.
                    list.SetItemChecked(1, false);
                    dialog.Controls.Find("panel1", false)[0].Controls.Find("vHeader", false)[0].BackColor = Color.Red;
                    ((Button)dialog.Controls.Find("btOK", false)[0]).PerformClick();

                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    Assert.Equal(Color.Red, grids[0].ColumnHeadersDefaultCellStyle.BackColor);
                    Assert.NotEqual(Color.Red, grids[1].ColumnHeadersDefaultCellStyle.BackColor);
                }
            }
        }

        [Fact]
        public void StylerDialogTakesGridHeightsUpToTheGridsOwnLimits()
        {
            using (var form = Program.CreateMainForm())
            {
                form.Show();
                var grids = form.Controls.Find("grids", false)[0].Controls.OfType<DataGridView>().ToArray();
                // Selecting the second grid must load its 120-pixel row height into nRowsHeight.
                grids[1].RowTemplate.Height = 120;
                using (var dialog = new DataGridViewStylerDialog { myControl = form })
                {
                    dialog.Show(form);
                    Poll(() => dialog.Appearance != null);
                    var header = (NumericUpDown)dialog.Controls.Find("nHeaderHeight", false)[0];
                    dialog.Controls.OfType<CheckedListBox>().Single().SelectedIndex = 1;
                    Assert.Equal(120, ((NumericUpDown)dialog.Controls.Find("nRowsHeight", false)[0]).Value);

                    // A hundred decrements push the header height down to the control's floor.
                    // After OK both grids must end at 4, so the height is applied to each checked
                    // grid.
                    for (int i = 0; i < 100; i++)
                        header.DownButton();
                    ((Button)dialog.Controls.Find("btOK", false)[0]).PerformClick();
                    Assert.Equal(new[] { 4, 4 }, grids.Select(g => g.ColumnHeadersHeight));
                }
            }
        }
    }
}
