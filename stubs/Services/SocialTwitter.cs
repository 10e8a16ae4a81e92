// Stand-in for the Twitter sharing plug-in, with only the member that the game's scripts call. Not
// its code, and nothing is posted: the post is logged.
using UnityEngine;

public class SocialTwitter : MonoBehaviour
{
    public void PostMessageWithImageNative() { Debug.Log("Twitter post with a screenshot of the game"); }
}
