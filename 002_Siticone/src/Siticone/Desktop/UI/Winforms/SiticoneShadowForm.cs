/*
 * Attaches a ShadowForm to a target Form and builds it from the current BorderRadius and
 * ShadowColor. SetShadowForm builds it at once. The TargetForm setter disposes the old one and
 * starts a timer, and the new one is built on the first tick. The property setters store their
 * values and also pass them to any live ShadowForm, so a rebuilt shadow and the live one stay in
 * step. Neither path creates or disposes a ShadowForm in design mode.
 */
using Siticone.Desktop.UI.WinForms.Suite;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    [ToolboxItem(true)]
    [Description("A ShadowForm Component")]
    public class SiticoneShadowForm : Component
    {
        /// <summary>
        /// The current shadow. It stays null until a target is set and the shadow is built, and it
        /// is replaced whenever the target changes.
        /// </summary>
        private ShadowForm shadowForm;
        private Form targetForm;
        private System.Windows.Forms.Timer timer;
        private IContainer components;
        /// <summary>
        /// Matches the DefaultValue(12) on BorderRadius and is passed to each new ShadowForm.
        /// </summary>
        private int borderRadius = 12;
        private Color shadowColor = Color.Black;

        public SiticoneShadowForm()
        {
            InitializeComponent();
        }

        public SiticoneShadowForm(Form form)
        {
            InitializeComponent();
            SetShadowForm(form);
        }

        public SiticoneShadowForm(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Errors are swallowed here, including the NullReferenceException thrown when no
                // ShadowForm was ever built.
                try
                {
                    shadowForm.Dispose();
                }
                catch { }
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Events
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            timer = new System.Windows.Forms.Timer(components);
            timer.Tick += new System.EventHandler(this.OnTimer);
        }

        void OnTick(object sender, System.EventArgs e)
        {
            OnLoad(System.EventArgs.Empty);
        }

        public event System.EventHandler Load;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnLoad(System.EventArgs e)
        {
            if (Load != null)
            {
                Load(this, System.EventArgs.Empty);
            }
        }

        private SiticonePanel panel = new SiticonePanel();

        [Browsable(true)]
        [DefaultValue(12)]
        [Description("The curve angle of the shadow on all angles")]
        public int BorderRadius
        {
            get
            {
                return borderRadius;
            }
            set
            {
                // The value is stored even when no shadow exists yet, so a ShadowForm built later
                // picks it up.
                borderRadius = value;
                try
                {
                    if (shadowForm != null)
                    {
                        shadowForm.BorderRadius = value;
                    }
                }
                catch { }
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(Color), "Black")]
        [Description("Gets or sets the shadow color")]
        public Color ShadowColor
        {
            get
            {
                return shadowColor;
            }
            set
            {
                // The value is stored first for the same reason as BorderRadius: later rebuilds
                // read the field.
                shadowColor = value;
                try
                {
                    if (shadowForm != null)
                    {
                        shadowForm.ShadowColor = value;
                    }
                }
                catch { }
            }
        }

        public void SetShadowForm(Form form)
        {
            // A shadow can only exist if there was a previous target, so disposal is attempted
            // only then.
            if (targetForm != null)
            {
                if (!DesignMode)
                {
                    try
                    { shadowForm.Dispose(); }
                    catch { }
                }
            }
            targetForm = form;
            if (!DesignMode)
            {
                // The shadow is built at once here, whereas the TargetForm setter defers building
                // to the timer.
                if (targetForm != null)
                    shadowForm = new ShadowForm(targetForm, borderRadius, shadowColor);
            }
        }

        [DefaultValue(typeof(Form), "")]
        [Browsable(true)]
        [Description("The target form to apply the shadow")]
        public Form TargetForm
        {
            get
            {
                return targetForm;
            }
            set
            {
                // Assigning the form that is already set does nothing, so the shadow is not
                // rebuilt.
                if (value != targetForm)
                {
                    if (!DesignMode && targetForm != null)
                    {
                        shadowForm?.Dispose();
                    }
                    targetForm = value;
                    if (!DesignMode && targetForm != null)
                    {
                        // The shadow is built in OnTimer on the next tick, using the radius and
                        // color current at that time.
                        timer.Start();
                    }
                }
            }
        }

        void OnTimer(object sender, EventArgs e)
        {
            // Stopping first means each Start yields at most one ShadowForm; none when the
            // target was set back to null before the tick.
            timer.Stop();
            if (targetForm != null)
                shadowForm = new ShadowForm(targetForm, borderRadius, shadowColor);
        }

        #endregion
    }
}
