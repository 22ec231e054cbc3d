using System.ComponentModel;

namespace AlsaVel
{
    // Lets the property grid expand the taxonomy details of a mapped field.
    public class ElementDefinitionConverter : ExpandableObjectConverter
    {
    }
}
