using UnityEngine;

/// <summary>
/// Shows the first n of three stars and hides the rest.
/// </summary>
public class ShowStars : MonoBehaviour
{
    public GameObject[] stars;

    public void SetStars(int n)
    {
        for (int i = 0; i < stars.Length; i++)
            stars[i].SetActive(i < n);
    }

    public void ResetStars()
    {
        SetStars(0);
    }
}
