/*
 * Tracks whether keyboard focus lies anywhere within a group of registered controls and reports it
 * as one Focused flag. Each added control gets a Boundary_Container entry that subscribes to the
 * control's GotFocus and LostFocus. A gain of focus in any entry sets Focused at once. A loss
 * starts a short background wait, after which the entries are counted and, back on the control's
 * UI thread, Focused is cleared only if none of them holds focus. The tracker's own events fire
 * only when Focused actually changes, so moving focus between tracked controls normally raises
 * neither.
 */
#region naudojimai

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

#endregion

namespace Siticone.Desktop.UI
{
    [ToolboxItem(false)]
    class FocusTracker : Component
    {
        IContainer components;
        public FocusTracker()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Adding itself to the container means disposing the container also disposes this tracker,
        /// which through Clear unhooks every tracked control.
        /// </summary>
        public FocusTracker(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // Clear removes the handlers this tracker put on each control; without it, the
                // controls' events would keep referencing the entries after disposal.
                Clear();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new Container();
        }

        private EventHandler lostFocus;
        public event EventHandler LostFocus
        {
            add
            {
                EventHandler head;
                EventHandler previous;
                EventHandler updated;
                // Compare-and-retry subscribe: a combined delegate is built from the current one
                // and stored only if the field still holds that one, retrying when another add or
                // remove changed it in between, so no concurrent change is lost.
                do
                {
                    head = lostFocus;
                    updated = (EventHandler)Delegate.Combine(head, value);
                    previous = System.Threading.Interlocked.CompareExchange(
                        ref lostFocus,
                        updated, head);
                } while (previous != head);
            }
            remove
            {
                EventHandler head;
                EventHandler previous;
                EventHandler updated;
                // Same retry loop as add, using Delegate.Remove; removing a handler that is not
                // subscribed leaves the list unchanged.
                do
                {
                    head = lostFocus;
                    updated = (EventHandler)Delegate.Remove(head, value);
                    previous = System.Threading.Interlocked.CompareExchange(
                        ref lostFocus,
                        updated, head);
                } while (previous != head);
            }
        }

        private EventHandler gotFocus;
        public event EventHandler GotFocus
        {
            add
            {
                EventHandler head;
                EventHandler previous;
                EventHandler updated;
                do
                {
                    head = gotFocus;
                    updated = (EventHandler)Delegate.Combine(head, value);
                    previous = System.Threading.Interlocked.CompareExchange(
                        ref gotFocus,
                        updated, head);
                } while (previous != head);
            }
            remove
            {
                EventHandler head;
                EventHandler previous;
                EventHandler updated;
                do
                {
                    head = gotFocus;
                    updated = (EventHandler)Delegate.Remove(head, value);
                    previous = System.Threading.Interlocked.CompareExchange(
                        ref gotFocus,
                        updated, head);
                } while (previous != head);
            }
        }

        private Boolean focused;
        public Boolean Focused
        {
            get
            {
                return focused;
            }
            set
            {
                // Events fire only on an actual change, so repeated true assignments from several
                // controls' GotFocus raise GotFocus once.
                if (focused != value)
                {
                    focused = value;
                    if (value)
                    {
                        if (gotFocus != null) gotFocus(this, EventArgs.Empty);
                    }
                    else
                    {
                        if (lostFocus != null) lostFocus(this, EventArgs.Empty);
                    }
                }
            }
        }

        List<Boundary_Container> items = new List<Boundary_Container>();
        [Browsable(false)]
        public int Count
        {
            get
            {
                return items.Count;
            }
        }
        public void Add(Control control)
        {
            // Duplicates are found by reference comparison, so adding the same control twice keeps
            // one entry and one pair of handlers.
            foreach (Boundary_Container item in items)
            {
                if (item.Control == control) return;
            }
            // Initializer order matters: Owner must be set before IsFocused, whose setter uses
            // Owner. Assigning IsFocused runs that setter, so an unfocused tracker starts a
            // delayed check here, while a focused one just reassigns true without raising an
            // event.
            lock (items) items.Add(new Boundary_Container
            {
                Owner = this,
                Control = control,
                IsFocused = Focused
            });
        }
        public void Remove(Control control)
        {
            foreach (var item in items)
            {
                if (item.Control == control)
                {
                    // Nulling Control unhooks the entry's handlers, and a delayed check still
                    // pending for this entry then skips Invoke. Removing never changes Focused.
                    item.Control = null;
                    lock (items) items.Remove(item);
                    return;
                }
            }
        }
        public void Clear()
        {
            foreach (var item in items)
            {
                // Each control is unhooked before the entries are dropped; Focused keeps its
                // current value.
                item.Control = null;
            }
            lock (items) items.Clear();
        }
        /// <summary>
        /// Per-control entry that mirrors one control's focus in IsFocused and passes changes on to
        /// its owner.
        /// </summary>
        class Boundary_Container
        {
            private FocusTracker owner;
            private Boolean isFocused;
            private Control control;
            private void OnControlGotFocus(Object sender, EventArgs e)
            {
                IsFocused = true;
            }
            private void OnControlLostFocus(Object sender, EventArgs e)
            {
                IsFocused = false;
            }
            /// <summary>
            /// Signature matches CheckAllUnfocused so that call can be marshalled through
            /// Control.Invoke.
            /// </summary>
            private delegate void FocusCheckHandler(Int32 count, Int32 countOut);
            public FocusTracker Owner
            {
                get
                {
                    return owner;
                }
                set
                {
                    owner = value;
                }
            }
            public bool IsFocused
            {
                get
                {
                    return isFocused;
                }
                set
                {
                    isFocused = value;
                    // A loss is not reported at once. The check runs on a new thread after a
                    // delay, giving focus time to reach another tracked control first. A gain is
                    // reported directly.
                    if (!value)
                    {
                        new Thread(new ThreadStart(CheckFocusLater)).Start();
                    }
                    else
                    {
                        Owner.Focused = value;
                    }
                }
            }
            public Control Control
            {
                get
                {
                    return control;
                }
                set
                {
                    // Old handlers are removed before new ones are added, so reassigning moves the
                    // subscription and null detaches it.
                    if (control != null)
                    {
                        control.GotFocus -= OnControlGotFocus;
                        control.LostFocus -= OnControlLostFocus;
                    }
                    control = value;
                    if (control != null)
                    {
                        control.GotFocus += OnControlGotFocus;
                        control.LostFocus += OnControlLostFocus;
                    }
                }
            }
            private void CheckAllUnfocused(int count, int countOut)
            {
                // Clears the group's focus only when every entry in the snapshot was unfocused.
                // For example, with three controls and focus moved from one to another, countOut
                // is 2 of 3 and nothing changes; focus leaving all three gives 3 of 3.
                if (countOut == count)
                {
                    Owner.Focused = false;
                }
            }
            private void CheckFocusLater()
            {
                // The 10 ms sleep lets a GotFocus on another tracked control set its IsFocused
                // before the count is taken.
                System.Threading.Thread.Sleep(10);
                // A copy taken under the lock that Add, Remove and Clear take, since they run on the UI thread.
                Boundary_Container[] snapshot;
                lock (Owner.items) snapshot = Owner.items.ToArray();
                int count = snapshot.Length;
                int countOut = 0;
                foreach (Boundary_Container item in snapshot)
                {
                    if (!item.IsFocused)
                    {
                        countOut++;
                    }
                }
                // Any exception from Invoke, such as when the control's handle no longer exists,
                // is swallowed, and that check then reports nothing.
                try
                {
                    if (Control != null)
                    {
                        // Invoke runs CheckAllUnfocused on the thread that owns the control's
                        // handle, so Focused and the tracker's LostFocus event change there rather
                        // than on this worker thread.
                        Control.Invoke(new FocusCheckHandler(CheckAllUnfocused), new object[] { count, countOut });
                    }
                }
                catch { }
            }
        }
    }
}
