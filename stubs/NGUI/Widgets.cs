// Stand-in for the NGUI widget kit's label, sprite and slider: each keeps the value that NGUI would draw.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UI2DSprite : MonoBehaviour
{
    public float fillAmount = 1;
    public Color color = Color.white;
}

public class UISlider : MonoBehaviour
{
    float current;

    // A slider's value stays within 0 and 1.
    public float value { get => current; set => current = Mathf.Clamp(value, 0, 1); }
}
