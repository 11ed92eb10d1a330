/*
 * Grades a dunk, with None ranked below every real grade.
 */
using UnityEngine;
/// <summary>
/// None is pinned to -1, so Average becomes 0 and World is 4.
/// </summary>
public enum DunkType {None = -1, Average, Good, Great, Awesome, World};
