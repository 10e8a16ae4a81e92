using UnityEngine;

/// <summary>
/// The game scene's buttons and panels: the ready button starts the level, the power bar shows the
/// power, and the end panel shows the level's stars.
/// </summary>
public class ButtonEvent : MonoBehaviour
{
    public GameObject readyButton;
    public UISprite powerBar;
    public GameObject endPanel;

    void Start()
    {
        UIEventListener.Get(readyButton).onClick = ReadyClickHandler;
    }

    void ReadyClickHandler(GameObject go)
    {
        Global.isReady = true;
        go.SetActive(false);
    }

    public void HandlePowerProgressBar(float factor)
    {
        powerBar.fillAmount = factor;
    }

    public void GameEndUIEnable(int score)
    {
        endPanel.SetActive(true);
        endPanel.GetComponent<ShowStars>().SetStars(score);
    }
}
