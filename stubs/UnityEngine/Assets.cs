// Stand-ins for the asset types the game holds in fields: Sprite, AudioClip, Material, Texture2D
// and TextAsset. They are blank placeholders with a name; a TextAsset carries its text.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text = "")
        {
            this.text = text;
        }

        public string text { get; }
    }
}
