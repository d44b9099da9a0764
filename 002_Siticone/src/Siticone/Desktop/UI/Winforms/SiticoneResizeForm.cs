using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxItem(true)]
    [Description("A resize form control")]
    public class SiticoneResizeForm : Component
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.ComponentModel.Component"></see> class.
        /// </summary>
        public SiticoneResizeForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.ComponentModel.Component"></see> class.
        /// </summary>
        public SiticoneResizeForm(Form form)
        {
            InitializeComponent();
            SetResizeForm(form);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.ComponentModel.Component"></see> class with the specified container.
        /// </summary>
        public SiticoneResizeForm(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                try
                {
                    resizer.Dispose();
                }
                catch
                {
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private Form targetForm;
        private IContainer components;
        private FormResizer resizer = new FormResizer { AllowResize = true };

        /// <summary>
        /// Target Control
        /// </summary>
        [Description("The target form to apply resizing a borderless form.")]
        [Browsable(true)]
        [DefaultValue(typeof(Form), "")]
        public Form TargetForm
        {
            get
            {
                return targetForm;
            }
            set
            {
                if (targetForm != value)
                {
                    if (targetForm != null && !DesignMode)
                        resizer.ResizeForm(targetForm, null);
                    targetForm = value;
                    if (targetForm != null && !DesignMode)
                        resizer.ResizeForm(targetForm, targetForm);
                }
            }
        }
        /// <summary>
        /// A method that sets the target form to resize.
        /// </summary>
        public void SetResizeForm(Form form)
        {
            TargetForm = form;
        }
    }
}
