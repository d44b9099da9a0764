/*
 * Keeps a ListBox and a separate scroll control in step. Attach stores both controls and turns on
 * the list's horizontal bar for horizontal scrolling. UpdateScroll copies the list's range and
 * position onto the control when the cached state differs. OnInfoLoaded applies the control's
 * Value as the list's index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    internal class ListBoxScrollProperties : ScrollProperties, IDisposable
    {
        private ListBox _listBox;
        private Control _control;
        private ScrollHelper.ScrollState _scrollInfo;

        public override void Attach(Control control, Control content, ScrollOrientation so)
        {
            _listBox = (ListBox)content;
            _control = control;
            if (so == ScrollOrientation.HorizontalScroll)
            {
                _listBox.HorizontalScrollbar = true;
            }
            base.Attach(control, content, so);
            SetTimer(true, 300);
        }

        protected override bool WrapAround
        {
            get
            {
                return false;
            }
        }

        protected override void OnInfoLoaded(EventArgs e)
        {
            base.OnInfoLoaded(e);
            int newValue = GetPropValue(_control, "Value");
            SetIndex(newValue);
        }

        public override void UpdateScroll()
        {
            base.UpdateScroll();
            ScrollHelper.ScrollState info = GetScrollInfo();
            if (info.Value != _scrollInfo.Value || info.Maximum != _scrollInfo.Maximum || info.LargeChange != _scrollInfo.LargeChange || info.Minimum != _scrollInfo.Minimum)
            {
                SetMaximum(info.Maximum);
                SetMinimum(info.Minimum);
                // Horizontal steps move by one line of text height, and vertical steps move by one
                // item.
                SetSmallChange(Orientation == ScrollOrientation.HorizontalScroll ? _listBox.Font.Height : 1);
                SetLargeChange(info.LargeChange);
                SetValue(info.Value);
                // With LargeChange 10 and Maximum 5, the whole content fits, so the control is
                // disabled.
                if (info.LargeChange == 0 || info.LargeChange > info.Maximum)
                {
                    _control.Enabled = false;
                }
                else
                {
                    _control.Enabled = true;
                }
                // Caching the new state lets later calls skip the update until something changes.
                _scrollInfo = info;
            }
        }
    }
}
