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

        private ScrollBindingBase _scrollBinding;

        private Control _bindingContainer;

        public SiticoneVScrollBar()
        {
            InitializeComponent();
        }

        protected override CreateParams CreateParams
        {
            [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, UnmanagedCode = true)]
            get
            {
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
            get => _bindingContainer;
            set
            {
                var isSupported = true;

                if (_scrollBinding != null)
                {
                    _scrollBinding.Dispose();
                    _scrollBinding = null;
                }

                if (value != null)
                {
                    if (value is SiticoneTextBox siticoneTextBox)
                    {
                        _scrollBinding = new TextBoxScrollBinding(siticoneTextBox, this, true);
                    }
                    else if (value is TextBox textBox)
                    {
                        _scrollBinding = new TextBoxScrollBinding(textBox, this, true);
                    }
                    else if (value is RichTextBox richTextBox)
                    {
                        _scrollBinding = new RichTextBoxScrollBinding(richTextBox, this, true);
                    }
                    else if (value is DataGridView dataGridView)
                    {
                        _scrollBinding = new DataGridViewScrollBinding(dataGridView, this, true);
                    }
                    else if (value is ListBox listBox)
                    {
                        _scrollBinding = new ListBoxScrollBinding(listBox, this, true);
                    }
                    else if (value is CheckedListBox checkedListBox)
                    {
                        _scrollBinding = new CheckedListBoxScrollBinding(checkedListBox, this, true);
                    }
                    else if (value is TreeView treeView)
                    {
                        _scrollBinding = new TreeViewScrollBinding(treeView, this, true);
                    }
                    else if (value is ListView listView)
                    {
                        _scrollBinding = new ListViewScrollBinding(listView, this, true);
                    }
                    else if (value is Form)
                    {
                        isSupported = false;
                    }
                    else if (value is ScrollableControl scrollableControl)
                    {
                        _scrollBinding = new ScrollableControlScrollBinding(scrollableControl, this, true);
                    }
                    else
                    {
                        isSupported = false;
                    }
                }

                if (!isSupported)
                {
                    throw new Exception(Environment.NewLine + Environment.NewLine + "SiticoneVScrollBar: Bind scrollbar to selected control, e.g: 'Panel', 'FlowLayoutPanel', 'UserControl', 'ContainerControl' or 'TextBox', 'RichTextBox', 'DataGridView', 'ListBox', 'CheckedListBox' and 'TreeView'.'");
                }

                _bindingContainer = value;
            }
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
