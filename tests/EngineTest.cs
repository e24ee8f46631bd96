using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in keeps one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the engine's part for a test: an empty world at the start, objects made as the Inspector would
/// set them, and frames of a quarter second.
/// </summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
    }

    protected static T Make<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        return new GameObject(name) { tag = tag }.AddComponent<T>();
    }

    protected static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.SetActive(active);
        return child;
    }

    protected static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    protected static void Run(float seconds)
    {
        for (int frame = 0; frame < seconds * 4; frame++)
            Engine.Frame(0.25f);
    }

    // The object is still there a quarter second before its time is up, and gone a quarter second after.
    protected static void AssertGoneAfter(float seconds, string name)
    {
        Run(seconds - 0.25f);
        Assert.NotNull(GameObject.Find(name));
        Run(0.5f);
        Assert.Null(GameObject.Find(name));
    }

    protected static HealthStaminaHandler Health()
    {
        HealthStaminaHandler health = Make<HealthStaminaHandler>("Health", "HealthHandler");
        health.HealthBar = Make<Image>("HealthBar");
        health.Stars = Make<Image>("Stars");
        health.Stars.fillAmount = 0f;
        return health;
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}
