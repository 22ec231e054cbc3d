/*
 * Lets a PropertyGrid edit an IPropertyListItem property through a drop-down list box. The
 * converter shows the chosen item's Text, or a prompt when there is none. The editor fills a list
 * box from the edited object's CurrentList and preselects the entry whose Value matches the
 * current one. It opens the list through the editor service and closes it on the first selection
 * change.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;

namespace AlsaVel
{
    public class PropertyListBoxTypeConverter : System.ComponentModel.TypeConverter
    {
        public PropertyListBoxTypeConverter() : base() // Empty Constructor
        { }
        
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            // Return the text of the item selected by a user from the list.
            if (destinationType == typeof(string))
            {
                var iplist = value as IPropertyListItem;
                if (iplist != null)
                { return iplist.Text; }
            }
            // Reached for a null or non-item value, so an unset property shows this prompt in the
            // grid.
            return "Please select from list";
        }
    }
    public class PropertyListBoxTypeEditor : UITypeEditor
    {
        private IWindowsFormsEditorService _editorService;

        public PropertyListBoxTypeEditor()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            _editorService =
                 (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            ListBox lbProp = new System.Windows.Forms.ListBox();
            lbProp.SelectionMode = SelectionMode.One;
            lbProp.SelectedValueChanged += new System.EventHandler(OnListBoxSelectedValueChanged);
            lbProp.DisplayMember = "Text";

            // The grid's context.Instance must implement IPropertyList with a non-null
            // CurrentList; otherwise the cast or the loop throws.
            var item = (IPropertyList)context.Instance;
            var currentValue = value as IPropertyListItem;
            foreach (var value_item in item.CurrentList)
            {
                var newItem = lbProp.Items.Add(value_item);
                // Matching is by Value, not by reference, so a different object with an equal
                // Value is preselected. If several items match, the last one stays selected.
                if (currentValue != null && value_item.Value == currentValue.Value)
                {
                    lbProp.SelectedIndex = newItem;
                }
            }

            // Blocks until the handler calls CloseDropDown or the user dismisses the drop-down.
            _editorService.DropDownControl(lbProp);

            // With no selection the original value is returned, leaving the property unchanged.
            if (lbProp.SelectedItem == null)
                return value;

            return lbProp.SelectedItem;
        }

        private void OnListBoxSelectedValueChanged(object sender,
        System.EventArgs e)
        {
            _editorService.CloseDropDown();
        }

    }
}
