/*
 * Start stores this component statically so static RefreshCoinNum can write GameData's coin count
 * to its label, once Start has run.
 */
using UnityEngine;

/// <summary>
/// The menu scene's coin count.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public UILabel coinLabel;
    static MenuManager instance;

    void Start()
    {
        instance = this;
        RefreshCoinNum();
    }

    public static void RefreshCoinNum()
    {
        instance.coinLabel.text = GameData.GoldCoinNumber.ToString();
    }
}
