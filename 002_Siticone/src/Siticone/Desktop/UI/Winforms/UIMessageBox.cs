/*
 * Shows a borderless, fixed-size dialog with a bold title and a message on a coloured panel,
 * closed by an OK button. ShowMessageTextBox creates the form, sets both texts, creates a
 * ShadowForm tied to the owner and then shows the form modally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Siticone.Desktop.UI.WinForms
{
    class UIMessageBox : Form
    {
        IContainer components;
        LicenContainer panel1;
        SiticoneButton btnOK;
        Label lbTitle;
        Label lbMsg;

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

        void InitializeComponent()
        {
            Decorations.CustomizableEdges customizableEdges1 = new Decorations.CustomizableEdges();
            Decorations.CustomizableEdges customizableEdges2 = new Decorations.CustomizableEdges();
            this.panel1 = new LicenContainer();
            this.btnOK = new SiticoneButton();
            this.lbTitle = new System.Windows.Forms.Label();
            this.lbMsg = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Tomato;
            this.panel1.BorderColor = System.Drawing.Color.FromArgb(255, 151, 132);
            this.panel1.BorderRadius = 0;
            this.panel1.BorderThickness = 1;
            this.panel1.BorderStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.panel1.FillColor = System.Drawing.Color.Empty;
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.lbTitle);
            this.panel1.Controls.Add(this.lbMsg);
            this.panel1.CustomizableEdges = customizableEdges1;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "licenContainer1";
            this.panel1.Size = new System.Drawing.Size(390, 298);
            this.panel1.TabIndex = 0;
            this.panel1.Text = "licenContainer1";
            // 
            // btnOK
            // 
            customizableEdges2.TopLeft = false;
            this.btnOK.AutoRoundedCorners = true;
            this.btnOK.Animated = true;
            this.btnOK.FillColor = System.Drawing.Color.White;
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.BorderColor = System.Drawing.Color.White;
            this.btnOK.BorderRadius = 0;
            this.btnOK.BorderThickness = 1;
            this.btnOK.BorderStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.btnOK.CustomBorderColor = System.Drawing.Color.Empty;
            this.btnOK.CustomizableEdges = customizableEdges2;
            this.btnOK.HoverFillColor = System.Drawing.Color.White;
            this.btnOK.HoverForeColor = System.Drawing.Color.White;
            this.btnOK.DisabledBorderColor = System.Drawing.Color.Empty;
            this.btnOK.DisabledCustomBorderColor = System.Drawing.Color.FromArgb(132, 62, 249);
            this.btnOK.DisabledFillColor = System.Drawing.Color.White;
            this.btnOK.DisabledForeColor = System.Drawing.Color.Tomato;
            this.btnOK.Location = new System.Drawing.Point(153, 214);
            this.btnOK.Name = "OK";
            this.btnOK.Size = new System.Drawing.Size(90, 38);
            this.btnOK.TabIndex = 35;
            this.btnOK.Text = "&OK";
            this.btnOK.HorizontalAlignment = HorizontalAlignment.Center;
            this.btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // lbTitle
            // 
            this.lbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.lbTitle.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(33, 46);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(321, 47);
            this.lbTitle.TabIndex = 2;
            this.lbTitle.Text = "Incorret License Details";
            this.lbTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbMsg
            // 
            this.lbMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMsg.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lbMsg.ForeColor = System.Drawing.Color.White;
            this.lbMsg.Location = new System.Drawing.Point(33, 105);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(321, 106);
            this.lbMsg.TabIndex = 3;
            this.lbMsg.Text = "Sorry, the license information you have entered is incorrect. Please verify your" +
    " details for accuracy and try again...";
            this.lbMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // UIMessageBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(240, 121, 19);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ClientSize = new System.Drawing.Size(390, 298);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "UIMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UIMessageBox";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        public UIMessageBox()
        {
            InitializeComponent();
            btnOK.Invalidate();
        }

        public void ShowText(string t, string m)
        {
            lbTitle.Text = t;
            lbMsg.Text = m;
        }
        internal static void ShowMessageTextBox(Form owner, string t, string m)
        {
            var p = new UIMessageBox();
            p.TopMost = true;
            p.ShowText(t,m);
            // The ShadowForm is created before ShowDialog blocks, and the instance is not stored
            // here.
            new ShadowForm(owner, p, 0.65f, 5, true);
            p.ShowDialog(owner);
        }

        void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, so ShowDialog returns OK.
            DialogResult = DialogResult.OK;
        }
    }
}
