// Stand-in for Xuni.Forms.Core.XuniCheckBox (the vendor check box). Built on the Xamarin.Forms
// CheckBox, which already gives IsChecked/IsCheckedProperty (bindable, TwoWay by default) and
// Color/ColorProperty. Checked is raised on every IsChecked change, binding-driven ones included.
using System;
using Xamarin.Forms;

namespace Xuni.Forms.Core
{
    public class XuniCheckBox : CheckBox
    {
        public XuniCheckBox()
        {
            CheckedChanged += (s, e) => Checked?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler Checked;
    }
}
