// Stand-ins for the UnityEngine.UI components the game uses: Text, Image (through Graphic),
// ScrollRect with its value-changed event, CanvasScaler, GridLayoutGroup and InputField. They
// hold what the screen would show; nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;

        // Without pixels there is no native size to take; the sprite stays as set.
        public void SetNativeSize()
        {
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        private float vertical = 1f;

        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public ScrollRectEvent onValueChanged { get; } = new ScrollRectEvent();

        // Setting the position moves the content and tells the listeners, as a drag does.
        public float verticalNormalizedPosition
        {
            get { return vertical; }
            set
            {
                if (vertical == value)
                    return;
                vertical = value;
                onValueChanged.Invoke(new Vector2(0f, value));
            }
        }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight { get; set; }
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
    }

    public class GridLayoutGroup : MonoBehaviour
    {
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;
    }
}
