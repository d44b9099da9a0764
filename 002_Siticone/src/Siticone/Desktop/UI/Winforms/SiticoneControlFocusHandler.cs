/*
 * Treats a set of registered controls as one focus unit and raises GotFocus when focus enters the
 * set and LostFocus when it leaves. A control's GotFocus sets IsFocused to true at once. A
 * control's LostFocus only starts a 150 ms timer, and the tick clears IsFocused if no registered
 * control is focused by then. So when focus moves from one registered control to another, the tick
 * finds the second one focused and nothing is raised. Add, Remove and Clear keep the list and the
 * per-control subscriptions in step.
 */
namespace Siticone.Desktop.UI.WinForms
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections.Generic;

    [ToolboxItem(false)]
    public class SiticoneControlFocusHandler : Component
    {
        #region Declarations

        System.ComponentModel.IContainer _components;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the UI thread, the same thread as the controls'
        /// focus events.
        /// </summary>
        Timer Focus_Timer;
        EventHandler _LostFocus;
        EventHandler _GotFocus;
        bool _isFocused;
        /// <summary>
        /// Holds no duplicates and may hold null entries, which Count includes but which get no
        /// subscriptions.
        /// </summary>
        List<Control> _list = new List<Control>();

        #endregion

        #region Constructors

        public SiticoneControlFocusHandler()
        {
            InitializeComponent();
        }

        public SiticoneControlFocusHandler(IContainer Container)
        {
            ///
            /// Required for designer support
            ///
            Container.Add(this);

            InitializeComponent();
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                //Release the managed resources you added in the derived class here.
                if (_components != null)
                {
                    // Disposing the container also disposes Focus_Timer, because
                    // InitializeComponent created the timer inside it.
                    _components.Dispose();
                }

                // Unsubscribes from every registered control so those controls no longer call into
                // this disposed handler.
                Clear();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private/Demo Methods

        void InitializeComponent()
        {
            _components = new System.ComponentModel.Container();
            Focus_Timer = new Timer(_components);
            Focus_Timer.Interval = 150;
            Focus_Timer.Tick += Focus_Timer_Tick;
        }

        public event EventHandler LostFocus
        {
            // The add and remove accessors of both events use a lock-free retry loop: build the
            // new delegate from a snapshot, then swap it in only if the field still holds that
            // snapshot. Otherwise repeat with the value that another thread wrote.
            add
            {
                EventHandler preHandler;
                EventHandler eventHandler = _LostFocus;
                do
                {
                    preHandler = eventHandler;
                    EventHandler handler = (EventHandler)System.Delegate.Combine(preHandler, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _LostFocus, handler, preHandler);
                }
                while (eventHandler != preHandler);
            }
            remove
            {
                EventHandler preHandler;
                EventHandler eventHandler = _LostFocus;
                do
                {
                    preHandler = eventHandler;
                    EventHandler handler = (EventHandler)System.Delegate.Remove(preHandler, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _LostFocus, handler, preHandler);
                }
                while (eventHandler != preHandler);
            }
        }
        public event EventHandler GotFocus
        {
            add
            {
                EventHandler preHandler;
                EventHandler eventHandler = _GotFocus;
                do
                {
                    preHandler = eventHandler;
                    EventHandler handler = (EventHandler)System.Delegate.Combine(preHandler, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _GotFocus, handler, preHandler);
                }
                while (eventHandler != preHandler);
            }
            remove
            {
                EventHandler preHandler;
                EventHandler eventHandler = _GotFocus;
                do
                {
                    preHandler = eventHandler;
                    EventHandler handler = (EventHandler)System.Delegate.Remove(preHandler, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref _GotFocus, handler, preHandler);
                }
                while (eventHandler != preHandler);
            }
        }
        void Control_GotFocus(object sender, EventArgs e)
        {
            IsFocused = true;
        }

        /// <summary>
        /// Clearing focus waits for the timer, because a LostFocus from control A comes before the
        /// GotFocus of control B when focus moves from A to B.
        /// </summary>
        void Control_LostFocus(object sender, EventArgs e)
        {
            Focus_Timer?.Start();
        }

        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }
            set
            {
                // Events fire only on a real change, so repeated GotFocus calls from controls in
                // the set raise GotFocus once. Setting the public property directly also raises
                // the events.
                if (value != _isFocused)
                {
                    _isFocused = value;
                    // Exceptions thrown by subscribers are caught and ignored, so the new state
                    // stays stored even if a handler fails.
                    try
                    {
                        if (_isFocused)
                        {
                            if (_GotFocus != null)
                            {
                                _GotFocus(this, EventArgs.Empty);
                            }
                        }
                        else
                        {
                            if (_LostFocus != null)
                            {
                                _LostFocus(this, EventArgs.Empty);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        [Browsable(false)]
        public int Count
        {
            get
            {
                return _list.Count;
            }
        }

        public void Add(Control control)
        {
            // Adding a control twice neither changes the list nor subscribes it twice.
            if (!_list.Contains(control))
            {
                _list.Add(control);
                if (control != null)
                {
                    control.GotFocus += Control_GotFocus;
                    control.LostFocus += Control_LostFocus;
                }
            }
        }

        public void Remove(Control control)
        {
            // Removing a control that is not in the list does nothing, and no unsubscribe happens.
            if (_list.Contains(control))
            {
                _list.Remove(control);
                if (control != null)
                {
                    control.GotFocus -= Control_GotFocus;
                    control.LostFocus -= Control_LostFocus;
                }
            }
        }

        public void Clear()
        {
            foreach (Control control in _list)
            {
                if (control != null)
                {
                    control.GotFocus -= Control_GotFocus;
                    control.LostFocus -= Control_LostFocus;
                }
            }
            _list.Clear();
        }

        /// <summary>
        /// Runs once per lost-focus burst. It scans for any focused control and stops at the first
        /// one. A control that throws during the check counts as not focused.
        /// </summary>
        void Focus_Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                bool Focused = false;
                if (_list.Count > 0)
                {
                    foreach (Control control in _list)
                    {
                        try
                        {
                            if (control != null)
                            {
                                if (control.Focused)
                                {
                                    Focused = true;
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // The tick only ever clears the state. With an empty list, Focused stays false, so
                // IsFocused becomes false.
                if (!Focused)
                {
                    IsFocused = Focused;
                }
            }
            catch
            {
            }
            // Stopping here turns the repeating timer into a single delayed check. The next
            // LostFocus starts it again.
            Focus_Timer.Stop();
        }
        #endregion
    }
}
