using System;
using UnityEngine.Events;

// Bool Event
[Serializable]
public class UnityEventBool : UnityEvent<bool> { }
