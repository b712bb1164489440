// Stands in for Unity's UI (UnityEngine.UI): components used as plain data holders. Slider values stay
// within 0..1; Text estimates its preferred width from the text and font size. Base classes the game
// never names (UIBehaviour, MaskableGraphic, Selectable) are left out.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Color _color = Color.white;
        Material _material;

        public Color color { get { return _color; } set { _color = value; } }
        public virtual Material material { get { return _material; } set { _material = value; } }
    }

    public class Image : Graphic
    {
        Sprite _sprite;
        float _fillAmount = 1f;

        public Sprite sprite { get { return _sprite; } set { _sprite = value; } }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
    }

    public class RawImage : Graphic
    {
        Texture _texture;

        public Texture texture { get { return _texture; } set { _texture = value; } }
    }

    public class Text : Graphic
    {
        string _text = "";
        int _fontSize = 14;

        public string text { get { return _text; } set { _text = value ?? ""; } }
        public int fontSize { get { return _fontSize; } set { _fontSize = value; } }

        // Width of the longest line: half the font size per narrow character, the full size per wide one.
        public float preferredWidth
        {
            get
            {
                float best = 0f;
                foreach (string line in _text.Split('\n'))
                {
                    float w = 0f;
                    foreach (char ch in line) w += ch < 0x2E80 ? 0.5f : 1f;
                    if (w > best) best = w;
                }
                return best * _fontSize;
            }
        }
    }

    public class Slider : MonoBehaviour
    {
        float _value;

        public float value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
    }

    public class Scrollbar : MonoBehaviour
    {
        float _value;

        public float value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
    }
}
