/*
 * Static fields shared across scenes. Level selection sets currentLevelNum and loadSceneName
 * before the loading scene opens, and the other counters and flags have no logic here.
 */
using UnityEngine;

public class Global
{
    public static int currentLevelNum;
    public static int eatCandyNum;
    public static bool isLevelDataLoaded;
    public static bool isQuitObjLoaded;
    public static bool isFreeReviveUsed;

    public static bool isPauseByVideoAd;

    public static bool isReady;
    public static bool isDead;
    public static bool isPause;
    public static bool isCameraPause;
    public static bool isJumpLock;
    public static bool isLevelEnd;
    public static bool isIgnoreJP;

    public static string loadSceneName = null;
}
