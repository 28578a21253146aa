// Stand-in for Unity's uGUI (UnityEngine.UI) graphics: Graphic, MaskableGraphic, Image, Text and
// CanvasScaler as plain holders of values; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Material ownMaterial;

        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }

        // Never null, as in Unity: a graphic with no material set gets one of its own on first use
        // (Unity would share its default UI material instead).
        public virtual Material material
        {
            get { return ownMaterial ?? (ownMaterial = new Material((Shader)null)); }
            set { ownMaterial = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
    }
}
