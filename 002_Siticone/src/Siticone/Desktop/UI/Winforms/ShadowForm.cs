/*
 * Shows a borderless, disabled, see-through form behind another form as a shadow, and it works in
 * two ways. The first constructor dims a parent form while a dialog is open: it covers the parent
 * and centers the dialog over the shadow. A ShadowContext holding the three forms then wires up
 * their events. The second constructor follows a target form's bounds and visibility through the
 * target's events. It clips itself to a rounded rectangle and unhooks those handlers when it is
 * disposed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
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
        ShadowForm.ShadowContext context = new ShadowForm.ShadowContext();
        context.Dialog = dialog;
        context.ParentForm = parentForm;
        context.Shadow = this;
        DoubleBuffered = true;
        ControlBox = false;
        StartPosition = FormStartPosition.Manual;
        FormBorderStyle = FormBorderStyle.None;
        AllowTransparency = true;
        ShowInTaskbar = false;
        Opacity = opacity;
        TopMost = context.ParentForm.TopMost;
        if (darkShadow)
        {
          BackColor = Color.Black;
        }
        else
        {
          BackColor = Color.White;
          Opacity = 0.1f;
        }
        Size = context.ParentForm.Size;
        Location = context.ParentForm.Location;
        if (context.ParentForm.FormBorderStyle != FormBorderStyle.None)
        {
          // For a parent with a border, the shadow is trimmed by 7 pixels on the left, the right
          // and the bottom, and its top edge stays in place.
          Width -= 14;
          Height -= 7;
          Location = new Point(Location.X + 7, Location.Y);
        }
        // The shadow is disabled so it takes no input, and it is owned by the parent so it stays
        // above it.
        Enabled = false;
        Owner = context.ParentForm;
        context.Dialog.StartPosition = FormStartPosition.Manual;
        context.Dialog.Owner = context.ParentForm;
        context.Dialog.ShowInTaskbar = false;
        // Centers the dialog on the shadow, raised by verticalOffset. For example, a 400x300
        // shadow at (100,100) with a 200x100 dialog and offset 5 puts the dialog at (200,195).
        context.Dialog.Location = new Point(Location.X + Width / 2 - context.Dialog.Width / 2, Location.Y + Height / 2 - context.Dialog.Height / 2 - verticalOffset);
        // When the shadow is activated, focus moves to the dialog; when the dialog closes, the
        // shadow closes too and the parent is activated again.
        Activated += new EventHandler(context.OnShadowActivated);
        context.Dialog.FormClosed += new FormClosedEventHandler(context.OnDialogClosed);
        Show();
      }

      private const int Spread = 6;
      private Form target;
      private int borderRadius;

      /// <summary>
      /// A shadow around targetForm that follows its place, size and visibility, and goes with it.
      /// </summary>
      public ShadowForm(Form targetForm, int borderRadius, Color shadowColor)
      {
        target = targetForm;
        this.borderRadius = borderRadius;
        ControlBox = false;
        StartPosition = FormStartPosition.Manual;
        FormBorderStyle = FormBorderStyle.None;
        ShowInTaskbar = false;
        Enabled = false;
        Opacity = 0.3;
        BackColor = shadowColor;
        target.LocationChanged += new EventHandler(OnTargetChanged);
        target.SizeChanged += new EventHandler(OnTargetChanged);
        target.VisibleChanged += new EventHandler(OnTargetChanged);
        target.Disposed += new EventHandler(OnTargetDisposed);
        OnTargetChanged(target, EventArgs.Empty);
      }

      public int BorderRadius
      {
        get { return borderRadius; }
        set
        {
          borderRadius = value;
          OnTargetChanged(target, EventArgs.Empty);
        }
      }

      public Color ShadowColor
      {
        get { return BackColor; }
        set { BackColor = value; }
      }

      protected override bool ShowWithoutActivation
      {
        get { return true; }
      }

      private void OnTargetChanged(object sender, EventArgs e)
      {
        if (target == null)
        {
          return;
        }
        // Grows the target's bounds by Spread on every side, so a 300x200 target at (50,50) gets a
        // 312x212 shadow at (44,44).
        Bounds = Rectangle.Inflate(target.Bounds, Spread, Spread);
        GraphicsPath path = new GraphicsPath();
        // The arc diameter is twice the radius plus Spread, capped by the shorter side. Radius 10
        // on a 312x212 shadow gives d = 32, and radius 200 gives d = 212.
        int d = Math.Min(2 * (borderRadius + Spread), Math.Min(Width, Height));
        if (borderRadius <= 0 || d <= 0)
        {
          path.AddRectangle(new Rectangle(0, 0, Width, Height));
        }
        else
        {
          // The four corner arcs run clockwise from the top left; the path joins each pair of arcs
          // with a straight edge, and CloseFigure closes the left side.
          path.AddArc(0, 0, d, d, 180, 90);
          path.AddArc(Width - d, 0, d, d, 270, 90);
          path.AddArc(Width - d, Height - d, d, d, 0, 90);
          path.AddArc(0, Height - d, d, d, 90, 90);
          path.CloseFigure();
        }
        Region = new Region(path);
        path.Dispose();
        // After showing itself, the shadow brings the target to the front so the target is drawn
        // above its shadow.
        if (target.Visible && !Visible)
        {
          Show();
          target.BringToFront();
        }
        else if (!target.Visible && Visible)
        {
          Hide();
        }
      }

      private void OnTargetDisposed(object sender, EventArgs e)
      {
        Dispose();
      }

      /// <summary>
      /// The handlers are removed before target is cleared so the target's later events stop
      /// reaching this form.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
        if (disposing && target != null)
        {
          target.LocationChanged -= new EventHandler(OnTargetChanged);
          target.SizeChanged -= new EventHandler(OnTargetChanged);
          target.VisibleChanged -= new EventHandler(OnTargetChanged);
          target.Disposed -= new EventHandler(OnTargetDisposed);
          target = null;
        }
        base.Dispose(disposing);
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
          // Mono's Form ignores Close while the form is disabled.
          Shadow.Enabled = true;
          Shadow.Close();
          ParentForm.Activate();
        }
      }
    }
}
