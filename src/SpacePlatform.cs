using UnityEngine;

/// <summary>
/// A space platform holds one child a skill type and shows the one it carries.
/// </summary>
public class SpacePlatform : MonoBehaviour
{
    public void GenerateSpace(string skillType)
    {
        foreach (Transform child in transform)
            child.gameObject.SetActive(child.name == skillType);
    }
}
