using System;

/// <summary>Marks a public static void method of the host that builds the scenes named here.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute
{
    public string[] Names;

    public SceneAttribute(params string[] names)
    {
        Names = names;
    }
}
