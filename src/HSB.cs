/*
 * Plain holder for a hue, saturation and brightness triple.
 */
using UnityEngine;

public struct HSB
{
    public float h;

    public float s;

    public float b;

    public HSB(float h, float s, float b)
    {
        this.h = h;
        this.s = s;
        this.b = b;
    }
}
