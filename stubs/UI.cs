// Stand-in for Unity's UI, written from the game scripts' calls (not Unity's code): nothing is drawn,
// and a Text's new text goes to Engine.Output as "NAME: text".
namespace UnityEngine.UI {

    public class Graphic : MonoBehaviour {

        public Color color;
        public CanvasRenderer canvasRenderer = new CanvasRenderer();

        //no fading here: the alpha is set at once
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }

    public class CanvasRenderer {

        public float alpha = 1;

        public void SetAlpha(float alpha) => this.alpha = alpha;
    }

    public class Text : Graphic {

        string Shown = string.Empty;
        public int fontSize;
        public Font font;
        public TextAnchor alignment;

        public string text {
            get => Shown;
            set {
                if (value != Shown) {
                    Shown = value;
                    Engine.Output(name + ": " + value);
                }
            }
        }
    }

    public class Image : Graphic { }

    /// <summary>
    /// Empty, unlike Unity's Button, which has onClick and handles clicks.
    /// </summary>
    public class Button : MonoBehaviour { }

    public class Slider : MonoBehaviour { }
}
