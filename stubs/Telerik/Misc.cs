// Stand-in for Telerik UI for WinForms: the two namespaces the program imports but takes no type
// from (Layouts, Export) and the toggle state enumeration.
namespace Telerik.WinControls.Enumerations
{
    /// <summary>
    /// There is no Indeterminate value here, unlike Telerik's ToggleState, which has one.
    /// </summary>
    public enum ToggleState { Off, On }
}

namespace Telerik.WinControls.Layouts
{
    public class StackLayoutPanel : Telerik.WinControls.RadElement { }
}

namespace Telerik.WinControls.Export
{
    public enum ExportVisualSettings { None }
}
