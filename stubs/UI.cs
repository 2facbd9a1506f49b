// Stand-in for Unity's UI (UnityEngine.UI): nothing is drawn; a Text keeps its string, an Image its enabled state.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour { }
}
