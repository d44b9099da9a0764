using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.Design;

namespace Siticone.Desktop.UI.WinForms
{
    class ShadowForm : Form
    {
      private ShadowForm()
      {
      }

      public ShadowForm(
        Form parentForm,
        Form dialog,
        float opacity = 0.65f,
        int verticalOffset = 5,
        bool darkShadow = true)
      {
        ShadowForm.ShadowContext i = new ShadowForm.ShadowContext();
        i.Dialog = dialog;
        i.ParentForm = parentForm;
        i.Shadow = this;
        DoubleBuffered = true;
        ControlBox = false;
        StartPosition = FormStartPosition.Manual;
        FormBorderStyle = FormBorderStyle.None;
        AllowTransparency = true;
        ShowInTaskbar = false;
        Opacity = opacity;
        TopMost = i.ParentForm.TopMost;
        if (darkShadow)
        {
          BackColor = Color.Black;
        }
        else
        {
          BackColor = Color.White;
          Opacity = 0.1f;
        }
        Size = i.ParentForm.Size;
        Location = i.ParentForm.Location;
        if (i.ParentForm.FormBorderStyle != FormBorderStyle.None)
        {
          Width -= 14;
          Height -= 7;
          Location = new Point(Location.X + 7, Location.Y);
        }
        Enabled = false;
        Owner = i.ParentForm;
        i.Dialog.StartPosition = FormStartPosition.Manual;
        i.Dialog.Owner = i.ParentForm;
        i.Dialog.ShowInTaskbar = false;
        i.Dialog.Location = new Point(Location.X + Width / 2 - i.Dialog.Width / 2, Location.Y + Height / 2 - i.Dialog.Height / 2 - verticalOffset);
        Activated += new EventHandler(i.OnShadowActivated);
        i.Dialog.FormClosed += new FormClosedEventHandler(i.OnDialogClosed);
        Show();
      }

      private sealed class ShadowContext
      {
        public Form Dialog;
        public ShadowForm Shadow;
        public Form ParentForm;

        internal void OnShadowActivated(
          object sender,
          EventArgs e)
        {
          Dialog.Activate();
        }

        internal void OnDialogClosed(
          object sender,
          FormClosedEventArgs e)
        {
          Shadow.Close();
          ParentForm.Activate();
        }
      }
    }
}
