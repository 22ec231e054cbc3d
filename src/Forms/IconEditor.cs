using System.Drawing;
using Telerik.WinControls;
using Telerik.WinControls.UI;

// The grid editor of text facts that have no editor of their own: the text is edited in the cell, and the editor
// element shows the image that marks such a cell.
public class IconEditor : BaseGridEditor
{
    private Image image;
    private RadButtonElement imageElement;

    public void SetImage(Image value)
    {
        this.image = value;
        if (this.imageElement != null)
        {
            this.imageElement.Image = value;
        }
    }

    protected override RadElement CreateEditorElement()
    {
        this.imageElement = new RadButtonElement();
        this.imageElement.DisplayStyle = DisplayStyle.Image;
        this.imageElement.ImageAlignment = ContentAlignment.MiddleRight;
        this.imageElement.Image = this.image;
        return this.imageElement;
    }
}
