/*
 * Three serializable lanes ordered by distance: CLOSE, MIDDLE, FAR.
 */
using UnityEngine;

[System.Serializable]
public enum ELane { CLOSE, MIDDLE, FAR };
