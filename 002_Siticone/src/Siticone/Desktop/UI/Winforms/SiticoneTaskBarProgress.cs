/*
 * Mirrors a progress model (Minimum, Maximum, Value) and a display state onto the taskbar button
 * of a target form. Each property setter clamps its input so that Minimum <= Value <= Maximum
 * holds. It then calls a matching On…Changed method, which pushes Value, Maximum and the
 * translated state through TaskBarNative before raising the public event. Both constructors start
 * a timer that runs the same update once, 500 ms later, and then switches itself off. Nothing is
 * sent while TargetForm is null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    public class SiticoneTaskBarProgress : Component
    {
        private IContainer components;
        /// <summary>
        /// One-shot timer: it is enabled in the constructors and disabled by its first Tick.
        /// </summary>
        private Timer Timer1;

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

        /// <summary>
        /// The timer is created inside components, so Dispose(true) disposes it together with the
        /// container.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.Timer1.Interval = 500;
            this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
        }

        private TaskbarStates _State = TaskbarStates.Normal;

        public SiticoneTaskBarProgress()
        {
            InitializeComponent();
            Timer1.Enabled = true;
        }

        public SiticoneTaskBarProgress(IContainer ContainerControl)
        {
            // Registering with the designer's container means this component is disposed when that
            // container is.
            ContainerControl.Add(this);

            InitializeComponent();

            Timer1.Enabled = true;
        }

        private Form _TargetForm;
        /// <summary>
        /// Assigning a form pushes nothing by itself; the next property change, or a pending timer
        /// tick, applies the current settings to it.
        /// </summary>
        public Form TargetForm
        {
            get
            {
                return _TargetForm;
            }
            set
            {
                _TargetForm = value;
            }
        }

        /// <summary>
        /// Any value outside the five named members, such as (TaskbarStates)3, falls to the default
        /// case and shows as Normal.
        /// </summary>
        private TaskBarNative.TBPFLAG TranslateTaskbarState(TaskbarStates state)
        {
            switch (state)
            {
                case TaskbarStates.Indeterminate:
                    {
                        return TaskBarNative.TBPFLAG.Indeterminate;
                    }

                case TaskbarStates.Normal:
                    {
                        return TaskBarNative.TBPFLAG.Normal;
                    }

                case TaskbarStates.Error:
                    {
                        return TaskBarNative.TBPFLAG.Error;
                    }

                case TaskbarStates.Paused:
                    {
                        return TaskBarNative.TBPFLAG.Paused;
                    }

                case TaskbarStates.NoProgress:
                    {
                        return TaskBarNative.TBPFLAG.NoProgress;
                    }

                default:
                    {
                        return TaskBarNative.TBPFLAG.Normal;
                    }
            }
        }

        /// <summary>
        /// Value is sent against Maximum, and Minimum is ignored: with Minimum 20, Value 20 and
        /// Maximum 100 the taskbar shows 20 of 100. Reading Handle forces the form's window handle
        /// to be created if it does not exist yet.
        /// </summary>
        private void UpdateTaskbar()
        {
            if (TargetForm != null)
            {
                TaskBarNative.SetProgressValue(TargetForm.Handle, Value, Maximum);
                TaskBarNative.SetProgressState(TargetForm.Handle, TranslateTaskbarState(State));
            }
        }

        public event EventHandler StateChanged;

        /// <summary>
        /// Handlers always receive EventArgs.Empty, whatever e is passed in.
        /// </summary>
        protected virtual void OnStateChanged(EventArgs e)
        {
            UpdateTaskbar();
            if (StateChanged != null)
            {
                StateChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler MaximumChanged;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnMaximumChanged(EventArgs e)
        {
            UpdateTaskbar();
            if (MaximumChanged != null)
            {
                MaximumChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler MinimumChanged;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnMinimumChanged(EventArgs e)
        {
            UpdateTaskbar();
            if (MinimumChanged != null)
            {
                MinimumChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler ValueChanged;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected virtual void OnValueChanged(EventArgs e)
        {
            UpdateTaskbar();
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Does nothing once Value equals Maximum; otherwise the Value setter clamps the sum, e.g.
        /// 95 + 10 gives 100. A negative argument lowers Value.
        /// </summary>
        public void Increment(int value)
        {
            if (Value != Maximum)
            {
                Value = Value + value;
            }
        }
        /// <summary>
        /// Mirror of Increment: skipped at Minimum, clamped by the Value setter, e.g. 5 - 10 with
        /// Minimum 0 gives 0.
        /// </summary>
        public void Decrement(int value)
        {
            if (Value != Minimum)
            {
                Value = Value - value;
            }
        }

        /// <summary>
        /// Defines the progress state to be displayed on the taskbar.
        /// </summary>
        [DefaultValue(TaskbarStates.Normal)]
        public TaskbarStates State
        {
            get
            {
                return _State;
            }
            // Unlike the numeric properties, the state is re-sent and StateChanged fires even when
            // the new value equals the old one.
            set
            {
                _State = value;
                OnStateChanged(EventArgs.Empty);
            }
        }

        private int _Maximum = 100;

        /// <summary>
        /// The control's maximum value.
        /// </summary>
        [Description("The control's maximum value."), DefaultValue(100), Browsable(true)]
        public virtual int Maximum
        {
            get
            {
                return _Maximum;
            }

            // The equality test uses the raw input, before clamping. Example: with Minimum 50 and
            // Value 80, setting -5 clamps to 0 and pulls Minimum and Value down to 0. Only
            // MaximumChanged is raised for all three changes.
            set
            {
                if (_Maximum != value)
                {
                    //Make sure maximum isn't less than zero.
                    if (value < 0)
                    {
                        value = 0;
                    }
                    //Make sure maximum isn't less than Minimum.
                    if (_Minimum > value)
                    {
                        _Minimum = value;
                    }
                    _Maximum = value;

                    //Make sure Value is between Minimum and Maximum.
                    if (_Value > value)
                    {
                        _Value = value;
                    }

                    OnMaximumChanged(EventArgs.Empty);
                }
            }
        }


        private int _Minimum = 0;

        /// <summary>
        /// The control's minimum value.
        /// </summary>  
        [Browsable(true), Description("The control's minimum value."), DefaultValue(0)]
        public virtual int Minimum
        {
            get
            {
                return _Minimum;
            }

            // Raising the minimum pushes the others up. Example: with Maximum 10 and Value 5,
            // setting 30 makes Maximum, Minimum and Value all 30. Only MinimumChanged fires.
            set
            {
                if (_Minimum != value)
                {
                    //Make sure minimum isn't less than zero.
                    if (value < 0)
                    {
                        value = 0;
                    }
                    //Make sure minimum isn't greater than Maximum.
                    if (_Maximum < value)
                    {
                        _Maximum = value;
                    }
                    _Minimum = value;

                    //Make sure Value is between Minimum and Maximum.
                    if (_Value < value)
                    {
                        _Value = value;
                    }

                    OnMinimumChanged(EventArgs.Empty);
                }
            }
        }

        private int _Value = 0;
        /// <summary>
        /// Gets or sets the current position of the progress bar.
        /// </summary>  
        [DefaultValue(0), Description("Gets or sets the current position of the progress bar.")]
        public virtual int Value
        {
            get
            {
                return _Value;
            }

            // The comparison happens before clamping, so setting 150 when Value is already at a
            // Maximum of 100 leaves Value unchanged but still raises ValueChanged.
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    //Make sure Value is between Minimum and Maximum.
                    if (value > _Maximum)
                    {
                        _Value = _Maximum;
                    }
                    else if (value < _Minimum)
                    {
                        _Value = _Minimum;
                    }

                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Applies the settings made during construction or initialization once, then stops, so
        /// later updates come only from property changes.
        /// </summary>
        private void Timer1_Tick(object sender, EventArgs e)
        {
            UpdateTaskbar();
            Timer1.Enabled = false;
        }


        /// <summary>
        /// The members are distinct powers of two, but TranslateTaskbarState maps only the single
        /// named values, not combinations.
        /// </summary>
        public enum TaskbarStates
        {
            NoProgress = 0,
            Indeterminate = 0x1,
            Normal = 0x2,
            Error = 0x4,
            Paused = 0x8
        }
    }

}
