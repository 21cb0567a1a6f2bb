/*
 * A user control that lays out a scrolling, top-down, non-wrapping column of buttons, one per enum
 * value. _Populate stores each value's integer in the button's Tag, and the shared click handler
 * reads it back to raise _Clicked. Calling _Populate again replaces the buttons with those of
 * another enum.
 */
using System;
using System.Resources;
using DevExpress.XtraEditors;
using ZalraVia.EnumAndResourceHelper;

namespace R_Func_Executer
{
    /// <summary>
    /// One button per value of an enum of R functions, named from the resources. A click raises
    /// _Clicked with the value as FoundEntities.
    /// </summary>
    public class ucFunctionList : XtraUserControl
    {
        private FlowLayoutPanel pList;

        public event EventHandler<ButtonClickHandlerArgs> _Clicked;

        public ucFunctionList()
        {
            pList = new FlowLayoutPanel();
            pList.Dock = DockStyle.Fill;
            pList.FlowDirection = FlowDirection.TopDown;
            pList.WrapContents = false;
            pList.AutoScroll = true;
            Controls.Add(pList);
        }

        public void _Populate(Type enumType, ResourceManager resource)
        {
            // Clearing first means a second call swaps in the new enum's buttons instead of
            // appending to the old ones.
            pList.Controls.Clear();
            foreach (var item in enumType.ToEnumListStruct(resource))
            {
                var button = new SimpleButton();
                button.Name = Enum.GetName(enumType, item.Id);
                button.Text = item.Name;
                button.Tag = item.Id;
                button.Size = new Size(300, 28);
                button.Click += Button_Click;
                pList.Controls.Add(button);
            }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            // The cast reads back the Id that _Populate stored in Tag; if nothing subscribes, the
            // null-conditional call raises nothing.
            _Clicked?.Invoke(this, new ButtonClickHandlerArgs((int)((Control)sender).Tag));
        }
    }
}
