using UnityEngine;

// This handles the run completion when the player crosses the finish line.
public class FinishLine : MonoBehaviour
{
    public delegate void RunCompleteEventHandler();
    /// <summary>
    /// This event is static, so subscribers stay referenced until they unsubscribe.
    /// </summary>
    public static event RunCompleteEventHandler OnRunComplete;

    private void OnTriggerEnter2D(Collider2D a_collider)
    {
        if (!a_collider.CompareTag("Player"))
        {
            return;
        }

        // With no subscribers the event is null.
        if (OnRunComplete != null)
        {
            OnRunComplete();
        }
    }
}
