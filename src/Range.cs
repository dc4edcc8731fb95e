using System;

/// <summary>
/// An angle limit in degrees, from min to max.
/// </summary>
[Serializable]
public struct Range
{
    public float min;
    public float max;

    public Range(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
