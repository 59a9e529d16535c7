// Stand-in for Unity's UI components (not Unity): they keep what is set on them and draw nothing.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Graphic
    {
        public Texture2D texture;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
