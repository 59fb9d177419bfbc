/*
 * Base for animals. At Start each one rolls whether it is infected, and grabbing an infected one
 * raises OnGrabInfectedAnimalEvent.
 */
using UnityEngine;

public abstract class Animal : Grabbable
{
    private float chanceToStartInfected = 40;
    public bool IsInfected { get; set; }

    private void Start()
    {
        IsInfected = SortInfectedChance();
    }

    private bool SortInfectedChance()
    {
        float rand = Random.Range(0f, 100f);
        // A roll in 0 to 100 at or under 40 infects, so about 40 percent of animals start
        // infected; a roll of 39.9 infects.
        if(rand <= chanceToStartInfected)
        {
            return true;
        }
        return false;
    }

    public override void Grab(GrabController _grabCtrl)
    {
        if (IsInfected)
        {
            EventManager.TriggerEvent(new OnGrabInfectedAnimalEvent());
        }
    }
}
