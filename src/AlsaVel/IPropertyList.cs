/*
 * Defines the selectable-item contract for the grid drop-downs: each item has display Text and a
 * stored Value, the editor matches the current selection by Value, and IPropertyList supplies the
 * choices.
 */
namespace AlsaVel
{
    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.ComponentModel;


    [TypeConverter(typeof(PropertyListBoxTypeConverter))]
    public interface IPropertyListItem
    {
        string Value { get; set; }
        string Text { get; set; }
    }

    public interface IPropertyList
    {
        List<IPropertyListItem> CurrentList { get; set; }
    }

    public class PropertyItem : IPropertyListItem
    {
        public PropertyItem()
        { }

        public PropertyItem(string text, string value)
        {
            this.Value = value;
            this.Text = text;
        }
        public string Value { get; set; }
        public string Text { get; set; }
    }



}
