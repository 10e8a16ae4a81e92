using UnityEngine;

/// <summary>
/// The player; GameManager only looks it up.
/// </summary>
public class Player : MonoBehaviour
{
}
