// Stand-in for the engine's UI library: the widgets keep their text, colour and fade, nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        /// <summary>The alpha the last CrossFadeAlpha asked for (stand-in only).</summary>
        public float fadeAlpha = 1f;
        public RectTransform rectTransform => transform as RectTransform;
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => fadeAlpha = alpha;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic { }

    public class Button : Behaviour { }
}
