/// <summary>
/// Flare sign with two values: Negative (0) and Positive (1).
/// </summary>
public enum FlareType
{
    Negative = 0,
    Positive = 1,
}
