// What is being dragged onto the workbook: a concept of the tree (Element) or a period, unit, decimals or scale
// of the side trees. The lower-case names are the same values under the names the drop code uses.
public enum DragMode
{
    Element,
    Entity,
    FourthLevel,
    Concept,
    Scale,
    link = Element,
    period = Entity,
    unit = FourthLevel,
    precision = Concept,
    scale = Scale
}
