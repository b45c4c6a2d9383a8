// Stand-ins for Unity's UI components: what a Text shows, whether a Button can be pressed, which
// sprite an Image shows. The host draws and presses them.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
