// A stand-in for the Unity engine runtime, made for this project: the UI components that the
// scripts in src/ use. Nothing is drawn; the host reads and clicks them.
namespace UnityEngine.UI
{
    public sealed class Text : Component
    {
        public string text = "";
    }

    public sealed class Image : Component
    {
        public Color color = Color.white;
    }

    public sealed class Button : Component
    {
        /// <summary>
        /// What a click calls; the host that builds the scene sets it.
        /// </summary>
        public System.Action onClick;
    }
}
