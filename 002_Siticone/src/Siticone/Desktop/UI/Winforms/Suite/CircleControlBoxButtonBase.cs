using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms.Suite {
    /// <summary>
    /// Merges mouse activity from any number of attached controls into one OUT, HOVER or DOWN state
    /// and raises the matching event only when that merged state changes.
    /// </summary>
    [ToolboxItem(false)]
    internal class CircleControlBoxButtonBase : Component{
        private IContainer components;

        public CircleControlBoxButtonBase(){
            InitializeComponent();
        }

        public CircleControlBoxButtonBase(IContainer container){
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Clearing the handlings first unhooks the mouse handlers from every attached control, so
        /// those controls no longer call into this component after disposal.
        /// </summary>
        protected override void Dispose(bool disposing){
            if (disposing){
                ClearHandlingControl();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent(){
            components = new Container();
        }

        public event EventHandler onOut;
        public event EventHandler onDown;
        public event EventHandler onHover;

        private CircleControlBoxButtonState curState = CircleControlBoxButtonState.OUT;
        private CircleControlBoxButtonState State {
            get => curState;
            set {
                // Setting the same state again is ignored, so each event fires once per real
                // transition.
                if(curState == value) return;
                curState = value;
                switch(value){
                    case CircleControlBoxButtonState.OUT:
                        onOut?.Invoke(this, EventArgs.Empty);
                        break;
                    case CircleControlBoxButtonState.HOVER:
                        onHover?.Invoke(this, EventArgs.Empty);
                        break;
                    case CircleControlBoxButtonState.DOWN:
                        onDown?.Invoke(this, EventArgs.Empty);
                        break;
                }
            }
        }
        /// <summary>
        /// Hidden from the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public int HandlingControlCount => Handlings.Count;

        /// <summary>
        /// A control that is already attached is ignored, so its handlers are never hooked twice.
        /// </summary>
        public void AddHandlingControl(Control ctrl){
            foreach (Handling item in Handlings){
                if (item.Ctrl == ctrl){
                    return;
                }
            }
            // Target must be set before TargetState in this initializer, because the TargetState
            // setter uses Target. If the current state is OUT, this starts a Fire check at once.
            Handlings.Add(new Handling { Target = this, Ctrl = ctrl, TargetState = State });
        }

        public void RemoveHandlingControl(Control ctrl){
            Handling hdl = default;
            foreach (Handling item in Handlings){
                hdl = item;
                if (hdl.Ctrl != ctrl){
                    continue;
                }
                // Clearing Ctrl unhooks the handlers before the entry leaves the list.
                hdl.Ctrl = null;
                Handlings.Remove(hdl);
                // Leaving the loop right after Remove keeps the enumerator from touching the
                // changed list.
                break;
            }
        }

        public void ClearHandlingControl(){
            foreach (Handling item in Handlings){
                item.Ctrl = null;
            }
            Handlings.Clear();
        }

        private readonly List<Handling> Handlings = new List<Handling>();
        /// <summary>
        /// Ties one control's mouse events to the shared owner and keeps that control's own view of
        /// the state.
        /// </summary>
        private class Handling{
            private bool _mouseInside;
            public CircleControlBoxButtonBase Target { get; set; }
            Control _Ctrl;

            public Control Ctrl{
                get => _Ctrl;
                set{
                    // The old control is unhooked before the new one is hooked, so reassigning
                    // never leaves handlers on two controls.
                    if(_Ctrl != null){
                        _Ctrl.MouseEnter -= MOUSE_ENTER;
                        _Ctrl.MouseUp -= MOUSE_UP;
                        _Ctrl.MouseLeave -= MOUSE_LEAVE;
                        _Ctrl.MouseDown -= MOUSE_DOWN;
                    }
                    _Ctrl = value;
                    if (_Ctrl == null){
                        return;
                    }
                    _Ctrl.MouseLeave += MOUSE_LEAVE;
                    _Ctrl.MouseEnter += MOUSE_ENTER;
                    _Ctrl.MouseDown += MOUSE_DOWN;
                    _Ctrl.MouseUp += MOUSE_UP;
                }
            }

            private CircleControlBoxButtonState curTargetState = CircleControlBoxButtonState.OUT;
            public CircleControlBoxButtonState TargetState{
                get => curTargetState;
                set{
                    // A non-OUT state goes straight to the owner. OUT is only recorded here,
                    // because another control may still be hovered or pressed.
                    curTargetState = value;
                    if (value == CircleControlBoxButtonState.OUT){
                        new Thread(Fire).Start();
                        return;
                    }
                    Target.State = value;
                }
            }

            private void MOUSE_DOWN(object _, MouseEventArgs __){
                _mouseInside = true;
                TargetState = CircleControlBoxButtonState.DOWN;
            }

            private void MOUSE_LEAVE(object _, EventArgs __){
                _mouseInside = false;
                TargetState = CircleControlBoxButtonState.OUT;
            }

            /// <summary>
            /// After a release, the state returns to HOVER unless a MouseLeave cleared the inside
            /// flag while the button was held.
            /// </summary>
            private void MOUSE_UP(object _, MouseEventArgs e) => TargetState = _mouseInside ? CircleControlBoxButtonState.HOVER : CircleControlBoxButtonState.OUT;

            private void MOUSE_ENTER(object _, EventArgs __){
                _mouseInside = true;
                TargetState = CircleControlBoxButtonState.HOVER;
            }

            /// <summary>
            /// Example: with three controls, if two are out then 3 != 2 and the state stays. Once
            /// all three are out, 3 == 3 and the owner switches to OUT.
            /// </summary>
            private void LeaveWhenAllOut(int total, int outCount){
                if (total == outCount){
                    Target.State = CircleControlBoxButtonState.OUT;
                }
            }

            private delegate void LeaveWhenAllOutHandler(int total, int outCount);
            /// <summary>
            /// Runs on a worker thread. The short sleep gives handlers that follow a leave, such as
            /// entering another attached control, time to update their TargetState before the
            /// count.
            /// </summary>
            private void Fire(){
                Thread.Sleep(10);
                int total = Target.Handlings.Count;
                int outCount = 0;
                foreach (Handling handle in Target.Handlings){
                    if(handle.TargetState == CircleControlBoxButtonState.OUT){
                        outCount++;
                    }
                }
                try{
                    if (Ctrl != null){
                        // Invoke runs the comparison on the control's UI thread, where the owner's
                        // state and events are used. Any exception from the call is discarded.
                        Ctrl.Invoke(new LeaveWhenAllOutHandler(LeaveWhenAllOut), new object[] { total, outCount });
                    }
                }
                catch{ }
            }
        }
    }
}
