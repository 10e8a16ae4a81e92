/*
 * Runs one ten-level page of a level-select screen. Start links each button to LevelClickHandler,
 * then SetLittleLevelStatus marks each button locked or playable and shows its stars from the
 * GameData score string. Clicking a playable button stores the level and target scene in Global,
 * then loads the loading scene.
 */
using UnityEngine;

public class ChooseLevelHandler : MonoBehaviour {

    public UISprite spriteBG;
    public GameObject[] gameObjects;
    private AudioManager audioMgr;

    void Start()
    {
        audioMgr = GameObject.FindWithTag("AudioManager").GetComponent<AudioManager>();
        for (int i = 0, imax = gameObjects.Length; i < imax; i++)
        {
            UIEventListener.Get(gameObjects[i]).onClick = LevelClickHandler;
        }
        // The page number is the text after spriteBG's first two characters, and int.Parse throws
        // if it isn't numeric.
        SetLittleLevelStatus(GameData.CurrentLevelNum, int.Parse(spriteBG.spriteName.Substring(2)));
    }

    void LevelClickHandler(GameObject go)
    {
        // Only buttons showing the "pick" sprite start a level, while locked ones just log.
        if (go.GetComponent<UISprite>().spriteName == "pick")
        {
            audioMgr.BtnSoundPlay (0.2f);
            int iCurrentPageNum = int.Parse(spriteBG.spriteName.Substring(2));
            int i = int.Parse(go.name.Substring(1));
            // The button name after its first character is the slot on the page, so page 3 with
            // slot 4 gives level 24.
            int iCurrentLevelNum = (iCurrentPageNum - 1) * 10 + i;
            Global.currentLevelNum = iCurrentLevelNum;
            Global.loadSceneName = "GameScene";
            Application.LoadLevel("LoadingScene");
        }
        else
        {
            Debug.Log("LUCK");
        }
    }

    public void SetLittleLevelStatus(int currentLevelNum,int bLevelNum)
    {
        // A highest level of 23 gives page 3 with slots 1–3 unlocked there, while 20 gives page 2
        // with levelMaxNum set to 20, so all ten slots stay open.
        int levelMaxPageNum = (currentLevelNum - 1) / 10 + 1;
        int levelMaxNum = currentLevelNum % 10;
        string strMark = GameData.LevelScore;
        int ilevel = 0;
        if (levelMaxNum == 0)
        {
            levelMaxNum = levelMaxPageNum * 10;
        }
        if (bLevelNum == levelMaxPageNum)//当前页面为最高级页面
        {
            for (int i = 0, imax = gameObjects.Length; i < imax; i++)
            {
                if (i + 1 > levelMaxNum)//未解锁的图标
                {
                    gameObjects[i].GetComponent<UISprite>().spriteName = "lock";
                    gameObjects[i].GetComponent<ShowStars>().ResetStars();
                    gameObjects[i].transform.FindChild("Label").gameObject.SetActive(false);
                }
                else if (strMark == string.Empty)
                {
                    gameObjects[i].GetComponent<ShowStars>().ResetStars();
                }
                else//已解锁图标
                {
                    // Each character of the score string is one level's star count, indexed from
                    // zero by page and slot.
                    ilevel = (bLevelNum - 1) * 10 + i ;
                    if (ilevel < strMark.Length)
                    {
                        gameObjects[i].GetComponent<ShowStars>().SetStars(int.Parse(strMark[ilevel].ToString()));
                    }
                    else
                    {
                        gameObjects[i].GetComponent<ShowStars>().ResetStars();
                    }
                }
            }
        }
        else//已解锁页面
        {
            // Any page other than the highest unlocked one shows every slot as playable, with its
            // stars.
            for (int i = 0, imax = gameObjects.Length; i < imax; i++)
            {
                ilevel = (bLevelNum - 1) * 10 + i ;
                gameObjects[i].GetComponent<UISprite>().spriteName = "pick";
                gameObjects[i].transform.FindChild("Label").gameObject.SetActive(true);
                gameObjects[i].GetComponent<ShowStars>().SetStars(int.Parse(strMark[ilevel].ToString()));
            }
        }
    }
}
