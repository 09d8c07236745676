// Stand-in for Unity's UI components: only the members that src/ and host/ use.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite overrideSprite;
    }

    public class Button : Component
    {
        public bool interactable = true;

        /// <summary>What the editor wires to the button; it gets the rest of the tap's line.</summary>
        public Action<string> onClick;
    }
}
