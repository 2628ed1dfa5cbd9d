using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The skin strip in the skin panel; the skins are spread evenly over the scroll, and chooseNum is
/// the one centred on it.
/// </summary>
public class SkinScroll : MonoBehaviour
{
    public ScrollRect scrollRect;
    public int count;//条上的皮肤数
    public int chooseNum;

    void Update()
    {
        chooseNum = Mathf.RoundToInt(scrollRect.horizontalNormalizedPosition * (count - 1));
    }
}
