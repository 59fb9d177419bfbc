/*
 * A serializable float UnityEvent, so it can be wired in the Inspector.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class UnityEventFloat : UnityEvent<float>, ICustomEvent { }
