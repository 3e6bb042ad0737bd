using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example as a person would, in the scene Start, and clicks Load.
public abstract class ExampleTest
{
    protected static readonly Color White = new Color(1, 1, 1, 0.3f), Green = new Color(0, 1, 0, 0.3f), Yellow = new Color(0.8f, 0.8f, 0.2f, 0.3f);

    protected ExampleTest()
    {
        Input.mousePosition = Vector3.zero;
        Scenes.Start();
        Run("click Load");
    }

    // types the commands; none of them may complain
    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Assert.Equal("", Commands.Run(line));
    }

    protected static GameObject Find(string name) => Commands.Find(name);

    // the command that puts the pointer onto a world point
    protected static string MouseAt(Vector3 world)
    {
        var p = Camera.main.WorldToScreenPoint(world);
        return string.Format(CultureInfo.CurrentCulture, "mouse {0} {1}", p.x, p.y);
    }

    protected static string MouseAt(string name) => MouseAt(Find(name).transform.position);

    protected static Material Mat(string name) => Find(name).GetComponent<MeshRenderer>().sharedMaterial;

    protected static string SpriteOf(string name) => Find(name).GetComponent<Image>().sprite.name;
}
