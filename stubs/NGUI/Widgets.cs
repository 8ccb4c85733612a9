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
    public float value;
}
