/// <summary>
/// Names four plain colours plus a fifth rainbow value.
/// </summary>
public enum ColorType
{
    green, yellow, blue, red, rainbow
}
