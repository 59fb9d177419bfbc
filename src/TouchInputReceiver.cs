using UnityEngine;

/// <summary>
/// Raises OnInputPlayerHoldedMsg every frame a touch is held and OnInputPlayerReleasedMsg when it
/// ends; nothing while Stopped.
/// </summary>
public class TouchInputReceiver : InputReceiver
{
    private Vector2 position;

    private void Update()
    {
        if (Stopped || Input.touchCount == 0) return;

        Touch touch = Input.GetTouch(0);
        position = Camera.main.ScreenToWorldPoint(touch.position);
        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            EventManager.TriggerEvent(new OnInputPlayerReleasedMsg());
        }
        else
        {
            EventManager.TriggerEvent(new OnInputPlayerHoldedMsg());
        }
    }

    public override Vector2 GetPosition()
    {
        return position;
    }
}
