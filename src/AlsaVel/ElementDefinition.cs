/*
 * Holds the data a PropertyGrid shows for one field. FieldInfo exposes read-only location and
 * names, four settings chosen from drop-downs through PropertyListBoxTypeEditor, and a nested
 * ElementDefinition of taxonomy details. The drop-down choices come from CurrentList, which the
 * editor reads from the object being edited. The four per-setting lists are hidden from the grid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace AlsaVel
{
    /// <summary>
    /// Every property is a string marked read-only and placed in the same category, so the grid
    /// displays these taxonomy details but does not let users change them.
    /// </summary>
    public class ElementDefinition
    {
        [ReadOnly(true)]
        [Category("Taxonomy Details")]
        public string ElementName { get; set; }

        [Category("Taxonomy Details")]
        [ReadOnly(true)]
        public string DisplayName { get; set; }

        [Category("Taxonomy Details")]
        [ReadOnly(true)]
        public string ElementID { get; set; }

        [Category("Taxonomy Details")]
        [ReadOnly(true)]
        public string Nillable { get; set; }

        [Category("Taxonomy Details")]
        [ReadOnly(true)]
        public string Abstract { get; set; }

        [ReadOnly(true)]
        [Category("Taxonomy Details")]
        public string DataType { get; set; }

        [ReadOnly(true)]
        [Category("Taxonomy Details")]
        public string ElemType { get; set; }

        [Category("Taxonomy Details")]
        [ReadOnly(true)]
        public string Balance { get; set; }

        [Category("Taxonomy Details")]
        [ReadOnly(true)]
        public string PeriodType { get; set; }

        [ReadOnly(true)]
        [Category("Taxonomy Details")]
        public string LabelRole { get; set; }

        [ReadOnly(true)]
        [Category("Taxonomy Details")]
        public string TupleChild { get; set; }

        [ReadOnly(true)]
        [Category("Taxonomy Details")]
        public string ParentTuple { get; set; }

    }

    public class FieldInfo : IPropertyList
    {
        /// <summary>
        /// Creates the four lists and ElementDetails so they are not null after construction.
        /// CurrentList and the four selected items are left null, so CurrentList must be assigned
        /// before any drop-down is opened, because the editor enumerates it.
        /// </summary>
        public FieldInfo()
        {
            PeriodList = new List<IPropertyListItem>();
            UnitList = new List<IPropertyListItem>();
            PrecisionList = new List<IPropertyListItem>();
            ScaleList = new List<IPropertyListItem>();
            ElementDetails = new ElementDefinition();
        }
        [ReadOnly(true)]
        [Category("Field Info")]
        public string Location { get; set; }

        [Category("Field Info")]
        [ReadOnly(true)]
        public string ElementName { get; set; }

        [ReadOnly(true)]
        [Category("Field Info")]
        public string DisplayName { get; set; }

        [Browsable(false)]
        public string ID { get; set; }

        /// <summary>
        /// Period, Unit, Precision and Scale share one editor that lists CurrentList, not the
        /// matching list below, so CurrentList must hold the right choices whenever one of them is
        /// opened.
        /// </summary>
        [Category("Field Info")]
        [Editor(typeof(PropertyListBoxTypeEditor), typeof(UITypeEditor))]
        public IPropertyListItem Period { get; set; }

        [Category("Field Info")]
        [Editor(typeof(PropertyListBoxTypeEditor), typeof(UITypeEditor))]
        public IPropertyListItem Unit { get; set; }

        [Editor(typeof(PropertyListBoxTypeEditor), typeof(UITypeEditor))]
        [Category("Field Info")]
        public IPropertyListItem Precision { get; set; }

        [Category("Field Info")]
        [Editor(typeof(PropertyListBoxTypeEditor), typeof(UITypeEditor))]
        public IPropertyListItem Scale { get; set; }

        [Browsable(false)]
        public List<IPropertyListItem> PeriodList { get; set; }
        [Browsable(false)]
        public List<IPropertyListItem> UnitList { get; set; }
        [Browsable(false)]
        public List<IPropertyListItem> PrecisionList { get; set; }
        [Browsable(false)]
        public List<IPropertyListItem> ScaleList { get; set; }

        /// <summary>
        /// Appears as a nested entry in the taxonomy category, displayed through
        /// ElementDefinitionConverter.
        /// </summary>
        [Category("Taxonomy Details")]
        [TypeConverter(typeof(ElementDefinitionConverter))]
        public ElementDefinition ElementDetails { get; set; }

        /// <summary>
        /// Satisfies IPropertyList; the editor reaches it through context.Instance to fill its list
        /// box.
        /// </summary>
        [Browsable(false)]
        public List<IPropertyListItem> CurrentList { get; set; }
    }
}
