using UnityEngine;

/// <summary>
/// The player's skills; at the end of the level it hands over to the GameManager.
/// </summary>
public class ControllerSkills : MonoBehaviour
{
    public void LevelEndHandler()
    {
        GameObject.Find("GameManager").GetComponent<GameManager>().PassLevelHandler();
    }
}
