// Stand-in for TextMesh Pro: a text component whose text, when set to something, is logged as shown.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        string shown = "";

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                if (value != "") Engine.Log(name + " shows \"" + value + "\"");
            }
        }
    }
}
