/*
 * Keeps a ListView and a separate scroll control in step in both directions. Attach stores both
 * controls and listens for column width changes, and Dispose stops listening. UpdateScroll copies
 * the list's range and page size onto the control. OnInfoLoaded moves the list to match the
 * control's Value, tracked against _lastValue.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Security;

namespace Siticone.Desktop.UI.WinForms
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    internal partial class ListViewScrollProperties : ScrollProperties, IDisposable
    {
        private ListView _ListView;
        private Control _Control;
        private ScrollHelper.ScrollState _scrollInfo;

        protected override bool WrapAround
        {
            get
            {
                return false;
            }
        }
        public override void Attach(Control control, Control content, ScrollOrientation so)
        {
            _ListView = (ListView)content;
            _Control = control;
            _ListView.ColumnWidthChanged += new ColumnWidthChangedEventHandler(OnColumnWidthChanged);
            base.Attach(control, content, so);
        }
        public override void Dispose()
        {
            if (_ListView != null)
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method.
                _ListView.ColumnWidthChanged -= new ColumnWidthChangedEventHandler(OnColumnWidthChanged);
            }
        }
        protected override void OnInfoLoaded(EventArgs e)
        {
            base.OnInfoLoaded(e);
            // Any exception, such as an index out of range for Items, is swallowed, and _lastValue
            // is left unchanged.
            try
            {
                int newValue = GetPropValue(_Control, "Value");
                const uint WM_HSCROLL = 0x114;
                const int SB_LINELEFT = 0;
                const int SB_LINERIGHT = 1;
                const int SB_LEFT = 6;
                const int SB_RIGHT = 7;
                if (Orientation != ScrollOrientation.HorizontalScroll)
                {
                    // Vertically the value is an item index, so that item becomes the first
                    // visible row.
                    _ListView.TopItem = _ListView.Items[newValue];
                }
                else if (newValue == _scrollInfo.Minimum)
                {
                    ScrollHelper.SendMessage(_ListView.Handle, WM_HSCROLL, (IntPtr)SB_LEFT, IntPtr.Zero);
                }
                else if (newValue >= _scrollInfo.Maximum - _scrollInfo.LargeChange)
                {
                    // Reaching Maximum minus LargeChange counts as the end. With Maximum 100 and
                    // LargeChange 20, any value of 80 or more scrolls fully right.
                    ScrollHelper.SendMessage(_ListView.Handle, WM_HSCROLL, (IntPtr)SB_RIGHT, IntPtr.Zero);
                }
                else if (newValue < _lastValue)
                {
                    // Between the ends, the list steps one line toward the new value, compared
                    // with the previous value.
                    ScrollHelper.SendMessage(_ListView.Handle, WM_HSCROLL, (IntPtr)SB_LINELEFT, IntPtr.Zero);
                }
                else if (newValue > _lastValue)
                {
                    ScrollHelper.SendMessage(_ListView.Handle, WM_HSCROLL, (IntPtr)SB_LINERIGHT, IntPtr.Zero);
                }
                _lastValue = newValue;
            }
            catch
            {
            }
        }
        public override void UpdateScroll()
        {
            base.UpdateScroll();
            ScrollHelper.ScrollState info = GetScrollInfo();
            if (info.Minimum != _scrollInfo.Minimum || info.Maximum != _scrollInfo.Maximum || info.LargeChange != _scrollInfo.LargeChange)
            {
                SetMaximum(info.Maximum);
                SetMinimum(info.Minimum);
                SetSmallChange(1);
                SetLargeChange(info.LargeChange);
                SetValue(info.Value);
                // The -1 sentinel means no value has been recorded yet, so the first refresh seeds
                // it from the control.
                if (_lastValue == -1)
                {
                    _lastValue = GetPropValue(_Control, "Value");
                }
                _scrollInfo = info;
            }
            // Enablement is rechecked on every call, since a zero page or one larger than Maximum
            // leaves nothing to scroll.
            if (info.LargeChange == 0 || info.LargeChange > info.Maximum)
            {
                _Control.Enabled = false;
                return;
            }
            _Control.Enabled = true;
        }
        private int _lastValue = -1;
    }
}
