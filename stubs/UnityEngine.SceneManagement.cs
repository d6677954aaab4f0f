// Stand-in for Unity's scene manager, with the frame loop. The start hands in the scenes' prefabs.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static GameObject[][] Scenes;
    public static List<GameObject> Objects = new();

    public static void LoadScene(int index)
    {
        Objects = new();
        foreach (var prefab in Scenes[index])
        {
            Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
        }
    }

    // On each enabled script of each active object: Start once, then FixedUpdate, then Update.
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        foreach (var script in Objects.ToArray().Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled))
        {
            if (!script.started)
            {
                script.started = true;
                Call(script, "Start");
            }
            Call(script, "FixedUpdate");
            Call(script, "Update");
        }
    }

    /// <summary>
    /// A public Start or Update is never found here; Unity calls those too.
    /// </summary>
    static void Call(MonoBehaviour script, string method) => script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, null);
}
