/*
 * Invokes a UnityEvent once a countdown of delay seconds, scaled or unscaled, reaches zero; with
 * repeat the countdown reloads after each call. StartMultipleTimer instead schedules a separate
 * call through IEnumeratorHelper that does not use the countdown.
 */
using UnityEngine;
using UnityEngine.Events;

public class DelayedEvent : MonoBehaviour
{
  [SerializeField] private float delay;
  [SerializeField] private bool onStart;
  [SerializeField] private bool repeat;
  [SerializeField] private bool unscaledDeltaTime;
  [SerializeField] private bool startMultiple;
  [SerializeField] private UnityEvent response;

  private float currentTime;
  private bool counting;
  private bool isRepeating;

  public bool Repeat
  {
    get => repeat;
    set
    {
      if (repeat == value)
      {
        return;
      }

      repeat = value;
      
      // Switching repeat off stops an already repeating timer at once; a timer that has not yet
      // fired keeps counting and stops after its next call.
      if (!repeat && isRepeating)
      {
        StopCounting();
      }
    }
  }
  
  private void Awake()
  {
    currentTime = delay;
  }

  private void Start()
  {
    if (onStart)
    {
      StartTimer();
    }
  }

  private void Update()
  {
    if (!counting)
    {
      return;
    }

    if (currentTime > 0)
    {
      if (!unscaledDeltaTime)
      {
        currentTime -= Time.deltaTime;
      }
      else
      {
        currentTime -= Time.unscaledDeltaTime;
      }

      if (currentTime <= 0)
      {
        Raise();
      }
    }
    else
    {
      Raise();
    }
  }

  public void StartTimer()
  {
    counting = true;
    currentTime = delay;
    
    // A delay of zero or less raises immediately; with repeat it then raises again on every
    // Update.
    if (currentTime <= 0)
    {
      Raise();
    }
  }


  public void StartMultipleTimer()
  {
    IEnumeratorHelper.DoAfterTime(this, Raise, delay);
  }

  private void Raise()
  {
    response.Invoke();

    if (repeat)
    {
      isRepeating = true;
      currentTime = delay;
    }
    else
    {
      StopCounting();
    }
  }


  private void StopCounting()
  {
    counting = false;
  }
}
