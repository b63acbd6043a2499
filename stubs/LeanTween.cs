// Stand-in for the LeanTween tween library: only init, which sizes the tween pool (no tween is ever made).
public class LeanTween
{
    public static int maxTweens;

    public static void init(int maxSimultaneousTweens) { maxTweens = maxSimultaneousTweens; }
}
