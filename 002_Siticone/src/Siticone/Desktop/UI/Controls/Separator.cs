/*
 * Draws one straight line through the middle of the control, across its width when horizontal or
 * down its height when vertical, in a chosen color, pen width and dash pattern. Each style setter
 * stores its value and calls Invalidate, so the next paint uses it, and resizing also repaints so
 * the line stays centred and spans the new size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Siticone.Desktop.UI.Helpers;
namespace Siticone.Desktop.UI.Controls
{
	[ToolboxItem(true)]
	internal class Separator : Control, IDesignTimeAware
	{
		private DashStyle fillStyle = DashStyle.Solid;

		private Orientation lineOrientation = Orientation.Horizontal;

		private Color fillColor = ThemeColors.DefaultSeparatorColor;

		private int fillThickness = 1;

		
		public Separator()
		{
			// ResizeRedraw and OptimizedDoubleBuffer repaint the whole control on resize without
			// flicker, and SupportsTransparentBackColor lets a transparent BackColor show the
			// parent behind the line.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserMouse | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			DoubleBuffered = true;
		}

		public Orientation LineOrientation
		{
			get
			{
				return lineOrientation;
			}
			set
			{
				lineOrientation = value;
				Invalidate();
			}
		}


		/// <summary>
		/// Font, Text and ForeColor only pass through to the base control, and painting uses none
		/// of them.
		/// </summary>
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}


		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}


		public override Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}


		public virtual bool IsDesignMode
		{
			get
			{
				return LicenseManager.UsageMode == LicenseUsageMode.Designtime;
			}
		}

		
		[Description("The BackColor that will fill the control.")]
		[DefaultValue(typeof(Color), "193, 200, 207")]
		[Browsable(true)]
		public virtual Color FillColor
		{
			get
			{
				return fillColor;
			}
			set
			{
				fillColor = value;
				Invalidate();
			}
		}

		[DefaultValue(1)]
		[Browsable(true)]
		[Description("The thickness of the separator control.")]
		public virtual int FillThickness
		{
			get
			{
				return fillThickness;
			}
			set
			{
				// Zero or negative values are ignored and the previous thickness is kept, so the
				// pen width stays at least 1.
				if (value > 0)
				{
					fillThickness = value;
					Invalidate();
				}
			}
		}


		[DefaultValue(DashStyle.Solid)]
		[Browsable(true)]
		[Description("The css-style of the separator.")]
		public virtual DashStyle FillStyle
		{
			get
			{
				return fillStyle;
			}
			set
			{
				fillStyle = value;
				Invalidate();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			Invalidate();
			base.OnResize(e);
		}


		protected override void OnPaint(PaintEventArgs e)
		{
			int x = 0;
			int y = 0;
			Graphics graphics = e.Graphics;
			using (Pen pen = new Pen(fillColor, (float)fillThickness))
			{
				pen.DashStyle = fillStyle;
				if (lineOrientation == Orientation.Vertical)
				{
					// Integer division picks the centre column; for example, Width 7 gives x = 3.
					x = Width / 2;
					graphics.DrawLine(pen, x, 0, x, Height);
				}
				else
				{
					// For example, Height 20 gives y = 10, so the line runs from (0, 10) to
					// (Width, 10).
					y = Height / 2;
					graphics.DrawLine(pen, 0, y, Width, y);
				}
			}
			base.OnPaint(e);
		}
	}
}
