using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh run of the start: nothing saved, the store not yet set up, Menu open.</summary>
public abstract class Scenes
{
    static Scenes() => Game.Register();

    protected Scenes()
    {
        PlayerPrefs.DeleteAll();
        ForgetStore();
        Run("load Menu");
    }

    /// <summary>Clears what the store's set-up keeps between scenes, as a new run of the game starts.</summary>
    protected static void ForgetStore()
    {
        foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(Purchaser).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Game.Execute(command);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static Vector2 Anchored(string name) => ((RectTransform)Find(name).transform).anchoredPosition;
    protected static int Levels => PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels);
}
