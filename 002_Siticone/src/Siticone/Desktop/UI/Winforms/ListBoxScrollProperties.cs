using System;
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.WinForms
{
    internal class ListBoxScrollProperties : ScrollProperties, IDisposable
    {
        private ListBox _listBox;
        private Control _control;
        private Win32.ScrollInfo _scrollInfo;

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
            Win32.ScrollInfo info = GetScrollInfo();
            if (info.Maximum != _scrollInfo.Maximum || info.Page != _scrollInfo.Page || info.Minimum != _scrollInfo.Minimum)
            {
                SetMaximum(info.Maximum);
                SetMinimum(info.Minimum);
                SetSmallChange(Orientation == ScrollOrientation.HorizontalScroll ? _listBox.Font.Height : 1);
                SetLargeChange(info.Page);
                SetValue(info.Position);
                if (info.Page == 0 || info.Page > info.Maximum)
                {
                    _control.Enabled = false;
                }
                else
                {
                    _control.Enabled = true;
                }
                _scrollInfo = info;
            }
        }
    }
}
