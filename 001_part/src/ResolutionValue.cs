/*
 * Serializable pair holding a width in w and a height in h.
 */
using UnityEngine;

[System.Serializable]
public class ResolutionValue
{
    public int w;
    public int h;

    public ResolutionValue(int width, int height)
    {
        w = width;
        h = height;
    }
}
