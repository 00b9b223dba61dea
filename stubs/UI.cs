// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems) and one placeholder type in
// UnityEngine.SocialPlatforms: the components hold their values; nothing is drawn.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
    }

    public class EventTrigger : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite;
        public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0f, 1f); } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Outline : UIBehaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
    }

    /// <summary>
    /// This stub has no onClick event, unlike Unity's Button, so clicks are neither raised nor
    /// heard.
    /// </summary>
    public class Button : UIBehaviour { }

    public class Scrollbar : UIBehaviour
    {
        public float value;
    }

    public class ScrollRect : UIBehaviour { }
}

namespace UnityEngine.SocialPlatforms
{
    public class Local { }
}
