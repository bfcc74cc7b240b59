using UnityEngine;

/// <summary>
/// Game over helper of the failed run.
/// </summary>
public class GameOverManager : MonoBehaviour
{
}
