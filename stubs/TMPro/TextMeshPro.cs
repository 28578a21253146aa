// Stand-in for TextMeshPro (namespace TMPro): TMP_Text / TextMeshProUGUI, TMP_SubMeshUI, TMP_FontAsset and
// the FontStyles / TextAlignmentOptions enums, as plain holders of values; no text is laid out or drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0, Italic = 2 }

    public enum TextAlignmentOptions { TopLeft, TopRight, Left, Right, BottomLeft, BottomRight }

    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public float fontSize { get; set; } = 36;
        public FontStyles fontStyle { get; set; }
        public TextAlignmentOptions alignment { get; set; }

        // The text's own material instance (the one Graphic.material gives), whose shader values
        // such as _FaceColor or _FaceDilate the game animates. Changing font keeps it.
        public Material fontMaterial { get { return material; } set { material = value; } }

        /// <summary>Rebuilds the text mesh in TextMeshPro; nothing to do here.</summary>
        public void ForceMeshUpdate() { }
    }

    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>Child object TextMeshPro adds for glyphs from a fallback font. Its fallback and shared
    /// material are both the one material it holds (Graphic.material).</summary>
    public class TMP_SubMeshUI : MaskableGraphic
    {
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material fallbackMaterial { get { return material; } set { material = value; } }
    }
}
