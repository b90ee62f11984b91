/*
 * Fixed prize and score values for the easy, normal and hard difficulty levels, read through the
 * static fields.
 */
using UnityEngine;

public class Consts : MonoBehaviour
{
    public static readonly int EASY_PRIZE = 500;
    public static readonly int NORMAL_PRIZE = 1000;
    public static readonly int HARD_PRIZE = 3000;
    public static readonly int EASY_SCORE = 1;
    public static readonly int NORMAL_SCORE = 3;
    public static readonly int HARD_SCORE = 5;
}
