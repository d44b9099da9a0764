namespace Siticone.Desktop.UI.WinForms
{
    using Siticone.Desktop.UI.WinForms.Enums;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// This should only be used privately
    /// </summary>
    public class SiticoneMouseStateHandler : Component
    {
        private IContainer components;

        private List<Item> items = new List<Item>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SiticoneMouseStateHandler"/> class.
        /// </summary>
        public SiticoneMouseStateHandler()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiticoneMouseStateHandler"/> class.
        /// </summary>
        /// <param name="pContainer">The container.</param>
        public SiticoneMouseStateHandler(IContainer pContainer)
        {
            pContainer.Add(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                this.Clear();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
        }

        /// <summary>
        /// Occurs when The Actual Mouse State Changes, Easy way to get from Hover.
        /// </summary>
        public event EventHandler HoverState;
        /// <summary>
        /// Occurs when The Actual Mouse State Changes, Easy way to get from Down.
        /// </summary>
        public event EventHandler PressedState;
        /// <summary>
        /// Occurs when The Actual Mouse State Changes, Easy way to get from Idle.
        /// </summary>
        public event EventHandler IdleState;

        /// <summary>
        /// Gets or sets the state of the actual mouse.
        /// </summary>
        /// <value>The state of the actual mouse.</value>
        private MouseState _actualMouseState = MouseState.OUT;

        private MouseState ActualMouseState
        {
            get { return this._actualMouseState; }
            set
            {
                if (this._actualMouseState == value)
                {
                    return;
                }

                this._actualMouseState = value;

                switch (value)
                {
                    case MouseState.HOVER:
                        this.HoverState?.Invoke(this, EventArgs.Empty);
                        return;
                    case MouseState.DOWN:
                        this.PressedState?.Invoke(this, EventArgs.Empty);
                        return;
                    case MouseState.OUT:
                        this.IdleState?.Invoke(this, EventArgs.Empty);
                        return;
                }
            }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        [Browsable(false)]
        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>
        /// Adds the specified control to the items List.
        /// </summary>
        /// <param name="control">The control.</param>
        public void Add(Control control)
        {
            foreach (var item in this.items)
            {
                if (item.Control == control)
                {
                    return;
                }
            }

            lock (this.items) this.items.Add(new Item { Owner = this, Control = control, CurrentState = this.ActualMouseState });
        }

        /// <summary>
        /// Removes the specified control from the List.
        /// </summary>
        /// <param name="control">The control.</param>
        public void Remove(Control control)
        {
            foreach (var item in this.items)
            {
                if (item.Control == control)
                {
                    lock (this.items) this.items.Remove(item);
                    item.Control = null;
                    return;
                }
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            foreach (var item in this.items)
            {
                item.Control = null;
            }

            lock (this.items) this.items.Clear();
        }

        #region class Item

        private class Item
        {
            private bool isMouseInside;

            /// <summary>
            /// Gets or sets the owner.
            /// </summary>
            /// <value>The owner.</value>
            public SiticoneMouseStateHandler Owner { get; set; }

            /// <summary>
            /// Gets or sets the state of the current.
            /// </summary>
            /// <value>The state of the current.</value>
            public MouseState CurrentState
            {
                get { return this.currentState; }
                set
                {
                    this.currentState = value;
                    if (value != MouseState.OUT)
                    {
                        this.Owner.ActualMouseState = value;
                    }

                    new Thread(this.CheckMouseState).Start();
                }
            }

            private MouseState currentState = MouseState.OUT;

            /// <summary>
            /// Gets or sets the control.
            /// </summary>
            /// <value>The control.</value>
            public Control Control
            {
                get { return this.control; }
                set
                {
                    if (this.control != null)
                    {
                        this.control.MouseDown -= this.On_MouseDown;
                        this.control.MouseLeave -= this.On_MouseLeave;
                        this.control.MouseEnter -= this.On_MouseEnter;
                        this.control.MouseUp -= this.On_MouseUp;
                    }

                    this.control = value;

                    if (this.control != null)
                    {
                        this.control.MouseDown += this.On_MouseDown;
                        this.control.MouseLeave += this.On_MouseLeave;
                        this.control.MouseEnter += this.On_MouseEnter;
                        this.control.MouseUp += this.On_MouseUp;
                    }
                }
            }

            private Control control;

            private void On_MouseDown(object sender, MouseEventArgs e)
            {
                this.isMouseInside = true;
                this.CurrentState = MouseState.DOWN;
            }

            private void On_MouseEnter(object sender, EventArgs e)
            {
                this.isMouseInside = true;
                this.CurrentState = MouseState.HOVER;
            }

            private void On_MouseLeave(object sender, EventArgs e)
            {
                this.isMouseInside = false;
                this.CurrentState = MouseState.OUT;
            }

            private void On_MouseUp(object sender, MouseEventArgs e)
            {
                this.CurrentState = this.isMouseInside ? MouseState.HOVER : MouseState.OUT;
            }

            private void SetOutWhenAllOut(int count, int countOUT)
            {
                if (countOUT == count)
                {
                    this.Owner.ActualMouseState = MouseState.OUT;
                }
            }

            private void CheckMouseState()
            {
                Thread.Sleep(10);
                // A copy taken under the lock that Add, Remove and Clear take, since they run on the UI thread.
                Item[] snapshot;
                lock (this.Owner.items) snapshot = this.Owner.items.ToArray();
                int count = snapshot.Length;
                int countOUT = 0;
                foreach (var item in snapshot)
                {
                    if (item.CurrentState == MouseState.OUT)
                    {
                        countOUT++;
                    }
                }

                try
                {
                    if (this.Control != null)
                    {
                        this.Control.Invoke(new OutCountHandler(this.SetOutWhenAllOut), new object[] { count, countOUT });
                    }
                }
                catch { }
            }

            private delegate void OutCountHandler(int count, int countOUT);
        }

        #endregion
    }

}
