// Stand-in for the NGUI widgets the game fills: a label's text, a sprite's fill and a panel.
// NGUI's OnClick comes from the host's `click` command.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text { get; set; }
}

public class UISprite : MonoBehaviour
{
    public float fillAmount { get; set; } = 1f;
}

public class UIPanel : MonoBehaviour
{
}
