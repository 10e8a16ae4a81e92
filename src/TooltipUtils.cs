using UnityEngine;

/// <summary>
/// Shows a message in a tooltip under the UI camera; a new tooltip replaces the one before.
/// </summary>
public class TooltipUtils
{
    static GameObject tooltip;

    public static void ShowToolTips(string text)
    {
        if (tooltip)
            Object.Destroy(tooltip);
        tooltip = Object.Instantiate(Resources.Load("GameReadySprites/Tooltip"), Vector3.zero, Quaternion.identity) as GameObject;
        tooltip.transform.parent = GameObject.FindWithTag("UICamera").transform;
        tooltip.transform.localPosition = Vector3.zero;
        tooltip.GetComponentInChildren<UILabel>().text = text;
    }
}
