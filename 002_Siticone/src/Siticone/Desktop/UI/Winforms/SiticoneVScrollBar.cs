/*
 * A vertical scroll bar built on SiticoneHScrollBar that keeps the base behaviour, adds one bit to
 * the window creation style and re-declares designer metadata for the binding property.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms.Enums;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxBitmap(typeof(VScrollBar))]
    [Description("A VScrollBar control.")]
    public class SiticoneVScrollBar : SiticoneHScrollBar
    {
        private IContainer components;

        /// <summary>
        /// The base constructor runs first, so the name, state parents and thumb style set in
        /// InitializeComponent replace whatever the base assigned.
        /// </summary>
        public SiticoneVScrollBar()
        {
            InitializeComponent();
        }

        protected override CreateParams CreateParams
        {
            [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
            get
            {
                // Starting from the base parameters keeps every style flag the base sets and only
                // ORs in the lowest bit.
                var cp = base.CreateParams;
                cp.Style |= 1;

                return cp;
            }
        }

        [DefaultValue(typeof(Control), "")]
        [Description("Bind scrollbar to selected control, e.g: 'Panel', 'FlowLayoutPanel', 'UserControl', 'ContainerControl' or 'TextBox', 'RichTextBox', 'DataGridView', 'ListBox', 'CheckedListBox' and 'TreeView'.'")]
        [Browsable(true)]
        public override Control BindingContainer
        {
            // Both accessors forward to the base, so binding works exactly as in the base class;
            // only the attribute metadata differs.
            get => base.BindingContainer;
            set => base.BindingContainer = value;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SiticoneVScrollBar
            // 
            this.Name = nameof(SiticoneVScrollBar);

            PressedState.Parent = this;
            HoverState.Parent = null;
            ThumbStyle = ThumbStyle.Default;
            this.ResumeLayout(false);
        }
    }
}
