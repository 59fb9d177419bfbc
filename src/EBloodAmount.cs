/*
 * Two blood amounts, Little and ALot, with explicit values 5 and 20.
 */
using UnityEngine;

public enum EBloodAmount { Little = 5, ALot = 20 };
