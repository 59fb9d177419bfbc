/*
 * Raises a ResetPlayerEvent carrying any 2D collider entering this trigger tagged Player.
 */
using UnityEngine;

public class TriggerResetPlayerEventOnTriggerEnter : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag.Equals("Player"))
        {
            EventManager.TriggerEvent(new ResetPlayerEvent(collision.gameObject));
        }
    }
}
