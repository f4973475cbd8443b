/*
 * Adds a press-and-hold gesture to a tutorial button. Pressing starts a timer in Update. When the
 * timer passes holdDuration, the hold callback fires once and holding stops. Releasing the pointer
 * or moving it off the button stops holding but keeps the timer value, so OnPointerClick can tell
 * a tap from a completed hold.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HoldTutorialButton : TutorialButton 
{
    public float holdDuration = 0.5f;

    public bool holding = false;

    private float holdTimer = 0;

    private System.Action holdCallback = null;
    private System.Action onPointerDownCallback = null;

    /// <summary>
    /// When false, a click that ends a completed hold is swallowed, so the hold does not also count
    /// as a click.
    /// </summary>
    public bool executeOnClickAfterHolding = false;

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData) 
    {
        base.OnPointerUp(eventData);
       
        StopHolding();
    }

    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData) 
    {
        base.OnPointerDown(eventData);

        // The pointer-down callback only fires when no tutorial is running.
        if (!MonoBehaviorSingleton<TutorialManager>.Instance.IsActive)
        {
            if (onPointerDownCallback != null)
            {
                onPointerDownCallback();
            }
        }
        StartHolding();
    }

    public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData) 
    {
        base.OnPointerExit(eventData);
        
        StopHolding();
    }

    private void OnButtonHold()
    {
        if (holdCallback != null)
        {                    
            holdCallback();
        }
    }

    public override void OnPointerClick(PointerEventData eventData) 
    {
        // Example with holdDuration 0.5: releasing at 0.3 s leaves holdTimer at 0.3, which is
        // below 0.5, so the click goes through. A hold that fired at about 0.52 s blocks the click
        // unless executeOnClickAfterHolding is set.
        if (executeOnClickAfterHolding || holdTimer < holdDuration)
        {
            base.OnPointerClick(eventData);
        }
    }

    public override void Update()
    {
        base.Update();

        if (holding)
        {
            holdTimer += Time.deltaTime;

            // The comparison is strict, so the hold needs more than holdDuration to fire.
            // StopHolding right after it keeps the callback from firing again on later frames.
            if (holdTimer > holdDuration)
            {
                OnButtonHold();
                StopHolding();
            }
        }
    }

    private void StartHolding()
    {
        // While the tutorial is active no hold is tracked, so a tap after an earlier full hold
        // still clicks.
        holdTimer = 0;
        if (MonoBehaviorSingleton<TutorialManager>.Instance.IsActive)
        {
            return;
        }

        holding = true;
    }

    private void StopHolding()
    {
        holding = false;
    }

    public void AddOnHoldCallback(System.Action callback)
    {
        holdCallback = callback;
    }
    public void AddOnPointerDownCallback(System.Action callback)
    {
        onPointerDownCallback = callback;
    }
}
