/*
 * Two serializable data holders, so Unity can save their fields when another object holds them.
 */
using System;
using UnityEngine;
using JsonFx.Json;

[Serializable]
public class ZoneInfo
{
    public ZoneNumber number;
    public Transform airAnchor;
    public Transform groundAnchor;
}

[Serializable]
public class DunkAnimation
{
    public AnimationClip dunk;
    public AnimationClip idleDunk;
}
