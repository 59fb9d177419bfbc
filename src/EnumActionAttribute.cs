/*
 * Marks a method with an enum type, stored in a public field for tooling to read.
 */
using System;
using UnityEngine;


[System.AttributeUsage(System.AttributeTargets.Method)]
public class EnumActionAttribute : PropertyAttribute
{
    public Type enumType;

    public EnumActionAttribute( System.Type enumType)
    {
        this.enumType = enumType;
    }
}
