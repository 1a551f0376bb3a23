// Stand-in for the Unity engine's UnityEngine.UI namespace: the UI image and text.
using System;

namespace UnityEngine.UI;

public class Image : Component
{
    float fill = 1;
    public Sprite sprite;
    public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
}

public class Text : Component
{
    public string text = "";
}
