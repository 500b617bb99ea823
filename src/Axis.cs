/// <summary>
/// Axis choice of X, Y, or both together, numbered from 0.
/// </summary>
public enum Axis
{
    X = 0,
    Y = 1,
    XY = 2,
}
