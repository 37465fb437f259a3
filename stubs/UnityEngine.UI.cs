// Stands in for Unity's UI package: a plain stand-in with only what the game's scripts call.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Image : MonoBehaviour
    {
    }

    public class Text : MonoBehaviour
    {
    }
}
