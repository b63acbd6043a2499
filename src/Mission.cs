/// <summary>
/// One mission's state: its gem reward, whether it is measured by a rate, that rate and whether
/// it has succeeded.
/// </summary>
public class Mission
{
    public bool isRate;
    public int reward;
    public bool isSucceed;
    public float rate;
}
