/*
 * Lets the user restyle the DataGridViews found under one control. Once myControl is set, the
 * timer scans it recursively and fills Appearance and checkedListBox1 in the same order, so an
 * index means the same grid in both, then loads the first grid into the preview. The preview
 * panels, the background label and the two height spinners hold the style being edited. Update
 * fills them from the grid in Current, and the click handlers change them through the shared color
 * and font dialogs. OK then writes that one preview style to every checked grid through
 * changeProperty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace TestApp
{
    /// <summary>
    /// Dialog that edits the appearance of the DataGridViews found in a control
    /// and applies it to the checked ones.
    /// </summary>
    class DataGridViewStylerDialog : Form
    {
        /// <summary>
        /// Pairs one found grid with the style last applied to it; changeProperty copies the
        /// preview values into these properties before writing them to the grid.
        /// </summary>
        public class CheckedListBoxElement
        {
            public string Name { get; set; }           
            /// <summary>
            /// Set by GetAllControls; Update reads from this grid and changeProperty writes to it.
            /// </summary>
            public DataGridView Control { get; set; }
            public Color HBackColor { get; set; }
            public Font HFont { get; set; }
            public Color HForeColor { get; set; }

            public Color RBackColor { get; set; }
            public Font RFont { get; set; }
            public Color RForeColor { get; set; }

            public Color ARBackColor { get; set; }
            public Font ARFont { get; set; }
            public Color ARForeColor { get; set; }

            /// <summary>
            /// Filled from vSelectedRows and applied as the selection colors of both the default
            /// and the alternating row styles.
            /// </summary>
            public Color BSelectedRows { get; set; }
            public Color FSelectedRows { get; set; }

            public Color BBackground { get; set; }

            /// <summary>
            /// Taken from the spinners as whole numbers: HHeight becomes ColumnHeadersHeight and
            /// RHeight the row template height.
            /// </summary>
            public int HHeight { get; set; }
            public int RHeight { get; set; }
        }

        /// <summary>
        /// Index i here matches item i of checkedListBox1 because GetAllControls fills both
        /// together. It stays null until the timer finds myControl.
        /// </summary>
        public List<CheckedListBoxElement> Appearance;
        /// <summary>
        /// Element whose grid the preview shows; it is set before each Update call, which reads
        /// Current.Control.
        /// </summary>
        private CheckedListBoxElement Current;
        /// <summary>
        /// Root control searched for grids. The timer started on Load polls until it is non-null,
        /// so it can be set before or after the dialog is shown.
        /// </summary>
        public Control myControl;

        public DataGridViewStylerDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the preview from Current's grid so that edits start from that grid's present look.
        /// Selecting another grid therefore replaces any edits in the panels that were not yet
        /// applied.
        /// </summary>
        void Update()
        {
            var current = Current.Control;

            vHeader.BackColor = current.ColumnHeadersDefaultCellStyle.BackColor;
            vHeader.Font = current.ColumnHeadersDefaultCellStyle.Font;
            vHeader.ForeColor = current.ColumnHeadersDefaultCellStyle.ForeColor;

            vRows.BackColor = current.DefaultCellStyle.BackColor;
            vRows.Font = current.DefaultCellStyle.Font;
            vRows.ForeColor = current.DefaultCellStyle.ForeColor;

            vARows.BackColor = current.AlternatingRowsDefaultCellStyle.BackColor;
            vARows.Font = current.AlternatingRowsDefaultCellStyle.Font;
            vARows.ForeColor = current.AlternatingRowsDefaultCellStyle.ForeColor;

            // Selection colors are read only from DefaultCellStyle, though changeProperty also
            // writes them to the alternating style.
            vSelectedRows.BackColor = current.DefaultCellStyle.SelectionBackColor;
            vSelectedRows.ForeColor = current.DefaultCellStyle.SelectionForeColor;

            // lbBackgroundColor is both the picker and the preview of the grid's BackgroundColor.
            lbBackgroundColor.BackColor = current.BackgroundColor;

            // NumericUpDown throws if Value falls outside Minimum and Maximum, so the designer sets
            // these to the limits that the grid itself allows for header and row heights. Setting
            // Value also raises ValueChanged, which resizes the preview panels.
            nHeaderHeight.Value = current.ColumnHeadersHeight;
            nRowsHeight.Value = current.RowTemplate.Height;

            // panel1 starts hidden in the designer, so it appears only once a grid has been
            // loaded; if no grids are found it stays hidden.
            panel1.Visible = true;
        }
        /// <summary>
        /// Collects all DataGridViews inside the control, searching child controls recursively,
        /// and adds an item "parentName.gridName" for each of them to checkedListBox1.
        /// </summary>
        /// <param name="control">Control to search for DataGridViews</param>
        /// <returns>Elements for all DataGridViews found.</returns>
        private List<CheckedListBoxElement> GetAllControls(Control control)
        {
            List<CheckedListBoxElement> tempForReturn = new List<CheckedListBoxElement>();
            foreach (Control subControl in control.Controls)
            {
                if (subControl is DataGridView)
                {
                    // The element and the list item are both added before recursing into the
                    // children, which keeps the two lists in the same depth-first order. The label
                    // uses only the immediate parent's Name: a grid dgvOrders inside panelMain is
                    // shown as panelMain.dgvOrders.
                    tempForReturn.AddRange(new[] { new CheckedListBoxElement { Control = (DataGridView)subControl } });
                    string name = control.Name + "." + ((DataGridView)subControl).Name;
                    // Every grid starts checked, which matches cbSelectAll's initial Checked
                    // state.
                    checkedListBox1.Items.Add(name, CheckState.Checked);
                }
                // The children of every control are searched, grids included.
                if (subControl.HasChildren)
                    tempForReturn.AddRange(GetAllControls(subControl));
            }
            return tempForReturn;
        }
        
        /// <summary>
        /// Copies the preview state into element and then onto its grid, so every checked grid gets
        /// the same style. It also forces a fixed layout: no borders, columns that fill the width,
        /// full-row selection and rows the user cannot resize.
        /// </summary>
        private void changeProperty(CheckedListBoxElement element)
        {
            DataGridView control = element.Control;
            element.HBackColor = vHeader.BackColor;
            element.HFont = vHeader.Font;
            element.HForeColor = vHeader.ForeColor;
            element.RBackColor = vRows.BackColor;
            element.RFont = vRows.Font;
            element.RForeColor = vRows.ForeColor;
            element.ARBackColor = vARows.BackColor;
            element.ARFont = vARows.Font;
            element.ARForeColor = vARows.ForeColor;
            element.BSelectedRows = vSelectedRows.BackColor;
            element.FSelectedRows = vSelectedRows.ForeColor;
            element.BBackground = lbBackgroundColor.BackColor;
            element.HHeight = (int)nHeaderHeight.Value;
            element.RHeight = (int)nRowsHeight.Value;
            // Selection colors go to both the alternating and the default styles so that all rows
            // highlight alike.
            control.AlternatingRowsDefaultCellStyle.BackColor = element.ARBackColor;
            control.AlternatingRowsDefaultCellStyle.Font = element.ARFont;
            control.AlternatingRowsDefaultCellStyle.ForeColor = element.ARForeColor;
            control.AlternatingRowsDefaultCellStyle.SelectionBackColor = element.BSelectedRows;
            control.AlternatingRowsDefaultCellStyle.SelectionForeColor = element.FSelectedRows;
            control.DefaultCellStyle.SelectionForeColor = element.FSelectedRows;
            control.DefaultCellStyle.SelectionBackColor = element.BSelectedRows;
            control.DefaultCellStyle.Font = element.RFont;
            control.DefaultCellStyle.ForeColor = element.RForeColor;
            control.DefaultCellStyle.BackColor = element.RBackColor;
            control.BackgroundColor = element.BBackground;
            control.AllowUserToResizeRows = false;
            control.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            control.BorderStyle = BorderStyle.None;
            control.CellBorderStyle = DataGridViewCellBorderStyle.None;
            control.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            control.ColumnHeadersDefaultCellStyle.BackColor = element.HBackColor;
            // The header SelectionBackColor matches its BackColor, so a selected header cell keeps
            // the header color.
            control.ColumnHeadersDefaultCellStyle.SelectionBackColor = element.HBackColor;
            control.ColumnHeadersDefaultCellStyle.ForeColor = element.HForeColor;
            control.ColumnHeadersDefaultCellStyle.Font = element.HFont;
            control.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            // The size mode is set before the height because in AutoSize mode the grid sizes the
            // headers itself and does not apply a set height.
            control.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            control.ColumnHeadersHeight = element.HHeight;
            // Header visual styles are turned off because while they are on, the grid does not use
            // the header colors set above.
            control.EnableHeadersVisualStyles = false;
            // Row headers take the rows' back color, including when selected.
            control.RowHeadersDefaultCellStyle.SelectionBackColor = element.RBackColor;
            control.RowHeadersDefaultCellStyle.BackColor = element.RBackColor;
            // RowTemplate.Height affects rows the grid creates afterwards; rows that already exist
            // keep their height.
            control.RowTemplate.Height = element.RHeight;
            control.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        void Form_Load(object sender, EventArgs e)
        {            
            // The grid scan waits for the timer's first tick, 300 ms later at the designer
            // interval, and runs on each tick until myControl is set.
            timer1.Start();
            toolTip1.SetToolTip(lbHeaderBackColor, "Header BackColor");
            toolTip1.SetToolTip(lbHeaderForeColor, "Header ForeColor");
            toolTip1.SetToolTip(lbHeaderFont, "Header Font");

            toolTip1.SetToolTip(lbSelectedBackColor, "SelectedRows BackColor");                   
            toolTip1.SetToolTip(lbRowsBackColor, "Rows BackColor");
            toolTip1.SetToolTip(lbRowsForeColor, "Rows ForeColor");
            toolTip1.SetToolTip(lbRowsFont, "Rows Font");

            toolTip1.SetToolTip(lbARowsBackColor, "AlternatingRows BackColor");
            toolTip1.SetToolTip(lbARowsForeColor, "AlternatingRows ForeColor");
            toolTip1.SetToolTip(lbARowsFont, "AlternatingRows Font");

            toolTip1.SetToolTip(lbSelectedForeColor, "SelectedRows ForeColor");                  
          
        }

        /// <summary>
        /// Moves the selection up one item. With item 0 selected, or no item selected, i is -1 or
        /// -2 and nothing changes.
        /// </summary>
        private void preButton_Click(object sender, EventArgs e)
        {
            int i = checkedListBox1.SelectedIndex - 1;
            if (i > -1)
            {
                Current = Appearance[i];
                // Changing SelectedIndex raises SelectedIndexChanged, which also sets Current and
                // calls Update, so the preview is loaded twice.
                checkedListBox1.SelectedIndex -= 1;
                Update();
            }
        }

        /// <summary>
        /// Moves the selection down one item. With no selection, SelectedIndex -1 gives i = 0, so
        /// the first grid is chosen. With 3 items and item 2 selected, i = 3 is not below Count and
        /// nothing happens.
        /// </summary>
        private void nextButton_Click(object sender, EventArgs e)
        {
            int i = checkedListBox1.SelectedIndex + 1;
            if (checkedListBox1.Items.Count > i)
            {
                Current = Appearance[i];
                checkedListBox1.SelectedIndex += 1;
                Update();
            }            
        }

        /// <summary>
        /// Applies the current preview to each checked grid, matching list index i to
        /// Appearance[i]; unchecked grids are left untouched. Setting DialogResult closes a form
        /// shown through ShowDialog.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            int i = 0;
            while (i < checkedListBox1.Items.Count)
            {
                if (checkedListBox1.GetItemCheckState(i) == CheckState.Checked)
                {
                    changeProperty(Appearance[i]);
                }
                i++;
            }
            this.DialogResult = DialogResult.OK;
           
        }

        /// <summary>
        /// Pushes the box's state down to every item. Checking items one by one does not change
        /// cbSelectAll.
        /// </summary>
        private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            int i = 0;
            while (i < checkedListBox1.Items.Count)
            {
                checkedListBox1.SetItemChecked(i, cbSelectAll.Checked);
                i++;
            }                
        }

        /// <summary>
        /// Only changeProperty alters the grids, so cancelling leaves them as they were.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Scans myControl once and then stops the timer. Stopping matters because each scan would
        /// append another copy of every grid to checkedListBox1.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if(myControl != null)
            {
                Appearance = GetAllControls(myControl);

                // Appearance is indexed only when the scan found at least one grid.
                if (checkedListBox1.Items.Count > 0)
                {
                    Current = Appearance[0];
                    Update();
                }

                timer1.Stop();
            }
        }

        /// <summary>
        /// Each picker presets the shared dialog with the preview's current value and writes back
        /// only on OK. The preview itself holds the edited value until btOK reads it.
        /// </summary>
        private void lbHeaderBackColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vHeader.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vHeader.BackColor = colorDialog1.Color;
            }
        }

        private void lbHeaderFont_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = vHeader.Font;
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                vHeader.Font = fontDialog1.Font;
            }
        }

        private void lbHeaderForeColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vHeader.ForeColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vHeader.ForeColor = colorDialog1.Color;
            }
        }

        private void lbRowsBackColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vRows.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vRows.BackColor = colorDialog1.Color;
            }
        }



        private void lbRowsFont_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = vRows.Font;
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                vRows.Font = fontDialog1.Font;
            }
        }

        private void lbRowsForeColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vRows.ForeColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vRows.ForeColor = colorDialog1.Color;
            }
        }

        private void lbARowsBackColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vARows.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vARows.BackColor = colorDialog1.Color;
            }
        }

        private void lbARowsFont_Click(object sender, EventArgs e)
        {
            fontDialog1.Font = vARows.Font;
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                vARows.Font = fontDialog1.Font;
            }
        }

        private void lbARowsForeColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vARows.ForeColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vARows.ForeColor = colorDialog1.Color;
            }
        }

        private void lbSelectedBackColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vSelectedRows.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vSelectedRows.BackColor = colorDialog1.Color;
            }
        }

        private void lbSelectedForeColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vSelectedRows.ForeColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vSelectedRows.ForeColor = colorDialog1.Color;
            }
        }
        
        private void lbBackgroundColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = lbBackgroundColor.BackColor;
            if(colorDialog1.ShowDialog() == DialogResult.OK)
            {
                lbBackgroundColor.BackColor = colorDialog1.Color;
            }

        }

        /// <summary>
        /// Loads the newly selected grid into the preview, using the list index to look up
        /// Appearance.
        /// </summary>
        private void checkedListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkedListBox1.Items.Count > 0)
            {
                Current = Appearance[checkedListBox1.SelectedIndex];
                Update();
            }
        }

        /// <summary>
        /// The panels dock to the top of panel1, so a taller header preview pushes the panels below
        /// it down.
        /// </summary>
        private void nHeaderHeight_ValueChanged(object sender, EventArgs e)
        {
            vHeader.Height = (int)nHeaderHeight.Value;
        }

        /// <summary>
        /// The three row previews share one height because changeProperty applies a single row
        /// height.
        /// </summary>
        private void nRowsHeight_ValueChanged(object sender, EventArgs e)
        {
            vRows.Height = (int)nRowsHeight.Value;
            vARows.Height = vRows.Height;
            vSelectedRows.Height = vRows.Height;
        }

        /// <summary>
        /// Clicking a row's caption label, here the header's, picks that row's back color just as
        /// its BackColor label does; label10, label15 and label19 do the same for their rows.
        /// </summary>
        private void label6_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vHeader.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vHeader.BackColor = colorDialog1.Color;
            }
        }

        private void label10_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vRows.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vRows.BackColor = colorDialog1.Color;
            }
        }

        private void label15_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vARows.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vARows.BackColor = colorDialog1.Color;
            }
        }

        private void label19_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = vSelectedRows.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                vSelectedRows.BackColor = colorDialog1.Color;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container holds imageList1, timer1 and toolTip1, so they are released
            // here along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The header spinner ranges from 4 to 32768 and the row spinner
        /// from 3 to 65536, both starting at 50. btUp and btDown are wired to preButton_Click and
        /// nextButton_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataGridViewStylerDialog));
            this.nRowsHeight = new System.Windows.Forms.NumericUpDown();
            this.nHeaderHeight = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbBackgroundColor = new System.Windows.Forms.Label();
            this.vSelectedRows = new System.Windows.Forms.Panel();
            this.lbSelectedForeColor = new System.Windows.Forms.Label();
            this.lbSelectedBackColor = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.vARows = new System.Windows.Forms.Panel();
            this.lbARowsFont = new System.Windows.Forms.Label();
            this.lbARowsForeColor = new System.Windows.Forms.Label();
            this.lbARowsBackColor = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.vRows = new System.Windows.Forms.Panel();
            this.lbRowsFont = new System.Windows.Forms.Label();
            this.lbRowsForeColor = new System.Windows.Forms.Label();
            this.lbRowsBackColor = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.vHeader = new System.Windows.Forms.Panel();
            this.lbHeaderFont = new System.Windows.Forms.Label();
            this.lbHeaderForeColor = new System.Windows.Forms.Label();
            this.lbHeaderBackColor = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btUp = new System.Windows.Forms.Button();
            this.btDown = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.cbSelectAll = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.nRowsHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nHeaderHeight)).BeginInit();
            this.panel1.SuspendLayout();
            this.vSelectedRows.SuspendLayout();
            this.vARows.SuspendLayout();
            this.vRows.SuspendLayout();
            this.vHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // nRowsHeight
            // 
            this.nRowsHeight.Location = new System.Drawing.Point(115, 308);
            this.nRowsHeight.Maximum = new decimal(new int[] { 65536, 0, 0, 0 });
            this.nRowsHeight.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nRowsHeight.Name = "nRowsHeight";
            this.nRowsHeight.Size = new System.Drawing.Size(91, 20);
            this.nRowsHeight.TabIndex = 4;
            this.nRowsHeight.Value = new decimal(new int[] { 50, 0, 0, 0 });
            this.nRowsHeight.ValueChanged += new System.EventHandler(this.nRowsHeight_ValueChanged);
            // 
            // nHeaderHeight
            // 
            this.nHeaderHeight.Location = new System.Drawing.Point(18, 308);
            this.nHeaderHeight.Maximum = new decimal(new int[] { 32768, 0, 0, 0 });
            this.nHeaderHeight.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.nHeaderHeight.Name = "nHeaderHeight";
            this.nHeaderHeight.Size = new System.Drawing.Size(91, 20);
            this.nHeaderHeight.TabIndex = 5;
            this.nHeaderHeight.Value = new decimal(new int[] { 50, 0, 0, 0 });
            this.nHeaderHeight.ValueChanged += new System.EventHandler(this.nHeaderHeight_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 292);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Header Height:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(112, 292);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Rows Height:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lbBackgroundColor);
            this.panel1.Controls.Add(this.vSelectedRows);
            this.panel1.Controls.Add(this.vARows);
            this.panel1.Controls.Add(this.vRows);
            this.panel1.Controls.Add(this.vHeader);
            this.panel1.Location = new System.Drawing.Point(282, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(347, 303);
            this.panel1.TabIndex = 11;
            this.panel1.Visible = false;
            // 
            // lbBackgroundColor
            // 
            this.lbBackgroundColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbBackgroundColor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbBackgroundColor.Location = new System.Drawing.Point(0, 200);
            this.lbBackgroundColor.Name = "lbBackgroundColor";
            this.lbBackgroundColor.Size = new System.Drawing.Size(347, 103);
            this.lbBackgroundColor.TabIndex = 18;
            this.lbBackgroundColor.Text = "BackgroundColor";
            this.lbBackgroundColor.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbBackgroundColor.Click += new System.EventHandler(this.lbBackgroundColor_Click);
            // 
            // vSelectedRows
            // 
            this.vSelectedRows.Controls.Add(this.lbSelectedForeColor);
            this.vSelectedRows.Controls.Add(this.lbSelectedBackColor);
            this.vSelectedRows.Controls.Add(this.label19);
            this.vSelectedRows.Dock = System.Windows.Forms.DockStyle.Top;
            this.vSelectedRows.Location = new System.Drawing.Point(0, 150);
            this.vSelectedRows.Name = "vSelectedRows";
            this.vSelectedRows.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.vSelectedRows.Size = new System.Drawing.Size(347, 50);
            this.vSelectedRows.TabIndex = 17;
            // 
            // lbSelectedForeColor
            // 
            this.lbSelectedForeColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbSelectedForeColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbSelectedForeColor.Location = new System.Drawing.Point(202, 0);
            this.lbSelectedForeColor.Name = "lbSelectedForeColor";
            this.lbSelectedForeColor.Size = new System.Drawing.Size(72, 50);
            this.lbSelectedForeColor.TabIndex = 11;
            this.lbSelectedForeColor.Text = "ForeColor";
            this.lbSelectedForeColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbSelectedForeColor.Click += new System.EventHandler(this.lbSelectedForeColor_Click);
            // 
            // lbSelectedBackColor
            // 
            this.lbSelectedBackColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbSelectedBackColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbSelectedBackColor.Location = new System.Drawing.Point(129, 0);
            this.lbSelectedBackColor.Name = "lbSelectedBackColor";
            this.lbSelectedBackColor.Size = new System.Drawing.Size(73, 50);
            this.lbSelectedBackColor.TabIndex = 13;
            this.lbSelectedBackColor.Text = "BackColor";
            this.lbSelectedBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbSelectedBackColor.Click += new System.EventHandler(this.lbSelectedBackColor_Click);
            // 
            // label19
            // 
            this.label19.Cursor = System.Windows.Forms.Cursors.Default;
            this.label19.Dock = System.Windows.Forms.DockStyle.Left;
            this.label19.Location = new System.Drawing.Point(20, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(109, 50);
            this.label19.TabIndex = 14;
            this.label19.Text = "SelectedRows";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label19.Click += new System.EventHandler(this.label19_Click);
            // 
            // vARows
            // 
            this.vARows.Controls.Add(this.lbARowsFont);
            this.vARows.Controls.Add(this.lbARowsForeColor);
            this.vARows.Controls.Add(this.lbARowsBackColor);
            this.vARows.Controls.Add(this.label15);
            this.vARows.Dock = System.Windows.Forms.DockStyle.Top;
            this.vARows.Location = new System.Drawing.Point(0, 100);
            this.vARows.Name = "vARows";
            this.vARows.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.vARows.Size = new System.Drawing.Size(347, 50);
            this.vARows.TabIndex = 16;
            // 
            // lbARowsFont
            // 
            this.lbARowsFont.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbARowsFont.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbARowsFont.Location = new System.Drawing.Point(274, 0);
            this.lbARowsFont.Name = "lbARowsFont";
            this.lbARowsFont.Size = new System.Drawing.Size(43, 50);
            this.lbARowsFont.TabIndex = 12;
            this.lbARowsFont.Text = "Font";
            this.lbARowsFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbARowsFont.Click += new System.EventHandler(this.lbARowsFont_Click);
            // 
            // lbARowsForeColor
            // 
            this.lbARowsForeColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbARowsForeColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbARowsForeColor.Location = new System.Drawing.Point(202, 0);
            this.lbARowsForeColor.Name = "lbARowsForeColor";
            this.lbARowsForeColor.Size = new System.Drawing.Size(72, 50);
            this.lbARowsForeColor.TabIndex = 11;
            this.lbARowsForeColor.Text = "ForeColor";
            this.lbARowsForeColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbARowsForeColor.Click += new System.EventHandler(this.lbARowsForeColor_Click);
            // 
            // lbARowsBackColor
            // 
            this.lbARowsBackColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbARowsBackColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbARowsBackColor.Location = new System.Drawing.Point(129, 0);
            this.lbARowsBackColor.Name = "lbARowsBackColor";
            this.lbARowsBackColor.Size = new System.Drawing.Size(73, 50);
            this.lbARowsBackColor.TabIndex = 13;
            this.lbARowsBackColor.Text = "BackColor";
            this.lbARowsBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbARowsBackColor.Click += new System.EventHandler(this.lbARowsBackColor_Click);
            // 
            // label15
            // 
            this.label15.Cursor = System.Windows.Forms.Cursors.Default;
            this.label15.Dock = System.Windows.Forms.DockStyle.Left;
            this.label15.Location = new System.Drawing.Point(20, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(109, 50);
            this.label15.TabIndex = 14;
            this.label15.Text = "AlternatingRows";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label15.Click += new System.EventHandler(this.label15_Click);
            // 
            // vRows
            // 
            this.vRows.Controls.Add(this.lbRowsFont);
            this.vRows.Controls.Add(this.lbRowsForeColor);
            this.vRows.Controls.Add(this.lbRowsBackColor);
            this.vRows.Controls.Add(this.label10);
            this.vRows.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRows.Location = new System.Drawing.Point(0, 50);
            this.vRows.Name = "vRows";
            this.vRows.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.vRows.Size = new System.Drawing.Size(347, 50);
            this.vRows.TabIndex = 15;
            // 
            // lbRowsFont
            // 
            this.lbRowsFont.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbRowsFont.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbRowsFont.Location = new System.Drawing.Point(274, 0);
            this.lbRowsFont.Name = "lbRowsFont";
            this.lbRowsFont.Size = new System.Drawing.Size(43, 50);
            this.lbRowsFont.TabIndex = 12;
            this.lbRowsFont.Text = "Font";
            this.lbRowsFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbRowsFont.Click += new System.EventHandler(this.lbRowsFont_Click);
            // 
            // lbRowsForeColor
            // 
            this.lbRowsForeColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbRowsForeColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbRowsForeColor.Location = new System.Drawing.Point(202, 0);
            this.lbRowsForeColor.Name = "lbRowsForeColor";
            this.lbRowsForeColor.Size = new System.Drawing.Size(72, 50);
            this.lbRowsForeColor.TabIndex = 11;
            this.lbRowsForeColor.Text = "ForeColor";
            this.lbRowsForeColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbRowsForeColor.Click += new System.EventHandler(this.lbRowsForeColor_Click);
            // 
            // lbRowsBackColor
            // 
            this.lbRowsBackColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbRowsBackColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbRowsBackColor.Location = new System.Drawing.Point(129, 0);
            this.lbRowsBackColor.Name = "lbRowsBackColor";
            this.lbRowsBackColor.Size = new System.Drawing.Size(73, 50);
            this.lbRowsBackColor.TabIndex = 13;
            this.lbRowsBackColor.Text = "BackColor";
            this.lbRowsBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbRowsBackColor.Click += new System.EventHandler(this.lbRowsBackColor_Click);
            // 
            // label10
            // 
            this.label10.Cursor = System.Windows.Forms.Cursors.Default;
            this.label10.Dock = System.Windows.Forms.DockStyle.Left;
            this.label10.Location = new System.Drawing.Point(20, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(109, 50);
            this.label10.TabIndex = 14;
            this.label10.Text = "Rows";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label10.Click += new System.EventHandler(this.label10_Click);
            // 
            // vHeader
            // 
            this.vHeader.Controls.Add(this.lbHeaderFont);
            this.vHeader.Controls.Add(this.lbHeaderForeColor);
            this.vHeader.Controls.Add(this.lbHeaderBackColor);
            this.vHeader.Controls.Add(this.label6);
            this.vHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.vHeader.Location = new System.Drawing.Point(0, 0);
            this.vHeader.Name = "vHeader";
            this.vHeader.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.vHeader.Size = new System.Drawing.Size(347, 50);
            this.vHeader.TabIndex = 14;
            // 
            // lbHeaderFont
            // 
            this.lbHeaderFont.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbHeaderFont.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbHeaderFont.Location = new System.Drawing.Point(274, 0);
            this.lbHeaderFont.Name = "lbHeaderFont";
            this.lbHeaderFont.Size = new System.Drawing.Size(43, 50);
            this.lbHeaderFont.TabIndex = 12;
            this.lbHeaderFont.Text = "Font";
            this.lbHeaderFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbHeaderFont.Click += new System.EventHandler(this.lbHeaderFont_Click);
            // 
            // lbHeaderForeColor
            // 
            this.lbHeaderForeColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbHeaderForeColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbHeaderForeColor.Location = new System.Drawing.Point(202, 0);
            this.lbHeaderForeColor.Name = "lbHeaderForeColor";
            this.lbHeaderForeColor.Size = new System.Drawing.Size(72, 50);
            this.lbHeaderForeColor.TabIndex = 11;
            this.lbHeaderForeColor.Text = "ForeColor";
            this.lbHeaderForeColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbHeaderForeColor.Click += new System.EventHandler(this.lbHeaderForeColor_Click);
            // 
            // lbHeaderBackColor
            // 
            this.lbHeaderBackColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbHeaderBackColor.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbHeaderBackColor.Location = new System.Drawing.Point(129, 0);
            this.lbHeaderBackColor.Name = "lbHeaderBackColor";
            this.lbHeaderBackColor.Size = new System.Drawing.Size(73, 50);
            this.lbHeaderBackColor.TabIndex = 13;
            this.lbHeaderBackColor.Text = "BackColor";
            this.lbHeaderBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbHeaderBackColor.Click += new System.EventHandler(this.lbHeaderBackColor_Click);
            // 
            // label6
            // 
            this.label6.Cursor = System.Windows.Forms.Cursors.Default;
            this.label6.Dock = System.Windows.Forms.DockStyle.Left;
            this.label6.Location = new System.Drawing.Point(20, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 50);
            this.label6.TabIndex = 14;
            this.label6.Text = "Header";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(544, 342);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(85, 25);
            this.btCancel.TabIndex = 12;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(453, 342);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(85, 25);
            this.btOK.TabIndex = 13;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btUp
            // 
            this.btUp.Image = ((System.Drawing.Image)(resources.GetObject("btUp.Image")));
            this.btUp.Location = new System.Drawing.Point(239, 25);
            this.btUp.Name = "btUp";
            this.btUp.Size = new System.Drawing.Size(28, 25);
            this.btUp.TabIndex = 17;
            this.btUp.UseVisualStyleBackColor = true;
            this.btUp.Click += new System.EventHandler(this.preButton_Click);
            // 
            // btDown
            // 
            this.btDown.Image = ((System.Drawing.Image)(resources.GetObject("btDown.Image")));
            this.btDown.Location = new System.Drawing.Point(239, 56);
            this.btDown.Name = "btDown";
            this.btDown.Size = new System.Drawing.Size(28, 25);
            this.btDown.TabIndex = 18;
            this.btDown.UseVisualStyleBackColor = true;
            this.btDown.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(279, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 19;
            this.label3.Text = "Styles:";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "down.png");
            this.imageList1.Images.SetKeyName(1, "up.png");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Location = new System.Drawing.Point(15, 25);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(221, 259);
            this.checkedListBox1.TabIndex = 20;
            this.checkedListBox1.SelectedIndexChanged += new System.EventHandler(this.checkedListBox1_SelectedIndexChanged);
            // 
            // cbSelectAll
            // 
            this.cbSelectAll.AutoSize = true;
            this.cbSelectAll.Checked = true;
            this.cbSelectAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSelectAll.Location = new System.Drawing.Point(18, 8);
            this.cbSelectAll.Name = "cbSelectAll";
            this.cbSelectAll.Size = new System.Drawing.Size(99, 17);
            this.cbSelectAll.TabIndex = 21;
            this.cbSelectAll.Text = "DataGridViews:";
            this.cbSelectAll.UseVisualStyleBackColor = true;
            this.cbSelectAll.CheckedChanged += new System.EventHandler(this.cbSelectAll_CheckedChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 300;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // DataGridViewStylerDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(641, 378);
            this.Controls.Add(this.cbSelectAll);
            this.Controls.Add(this.checkedListBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btDown);
            this.Controls.Add(this.btUp);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nHeaderHeight);
            this.Controls.Add(this.nRowsHeight);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(625, 385);
            this.Name = "DataGridViewStylerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DataGridViewStyler";
            this.Load += new System.EventHandler(this.Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nRowsHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nHeaderHeight)).EndInit();
            this.panel1.ResumeLayout(false);
            this.vSelectedRows.ResumeLayout(false);
            this.vARows.ResumeLayout(false);
            this.vRows.ResumeLayout(false);
            this.vHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.NumericUpDown nRowsHeight;
        private System.Windows.Forms.NumericUpDown nHeaderHeight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Holds the preview: vHeader, vRows, vARows and vSelectedRows are docked from the top, and
        /// lbBackgroundColor fills the rest.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbBackgroundColor;
        private System.Windows.Forms.Panel vSelectedRows;
        private System.Windows.Forms.Label lbSelectedBackColor;
        private System.Windows.Forms.Label lbSelectedForeColor;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Panel vARows;
        private System.Windows.Forms.Label lbARowsBackColor;
        private System.Windows.Forms.Label lbARowsFont;
        private System.Windows.Forms.Label lbARowsForeColor;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Panel vRows;
        private System.Windows.Forms.Label lbRowsBackColor;
        private System.Windows.Forms.Label lbRowsFont;
        private System.Windows.Forms.Label lbRowsForeColor;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel vHeader;
        private System.Windows.Forms.Label lbHeaderBackColor;
        private System.Windows.Forms.Label lbHeaderFont;
        private System.Windows.Forms.Label lbHeaderForeColor;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btUp;
        private System.Windows.Forms.Button btDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Item order matches Appearance; the item text is only a display label.
        /// </summary>
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.CheckBox cbSelectAll;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
