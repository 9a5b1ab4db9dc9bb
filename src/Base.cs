/*
 * Links a collider's object to the object whose Buildable component the build code looks up.
 */
using System;
using UnityEngine;

public class Base : Serializable
{
    public GameObject baseObject;
}
