// Stand-in for the NGUI widgets that the scripts use, which no registry serves: a small working
// replacement with only the members they call.
using System;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
}

public class UICheckbox : MonoBehaviour
{
    public GameObject eventReceiver;
}

/// <summary>
/// Moves the object's localPosition toward target each frame, by strength × deltaTime of the way
/// left, and ends on target.
/// </summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength;

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        var spring = go.GetComponent<SpringPosition>() ?? go.AddComponent<SpringPosition>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }

    private void Update()
    {
        float part = Math.Min(1f, strength * Time.deltaTime);
        Vector3 pos = transform.localPosition;
        pos = new Vector3(pos.x + (target.x - pos.x) * part, pos.y + (target.y - pos.y) * part, pos.z + (target.z - pos.z) * part);
        if (Math.Abs(target.x - pos.x) + Math.Abs(target.y - pos.y) + Math.Abs(target.z - pos.z) < 0.01f)
        {
            pos = target;
            enabled = false;
        }
        transform.localPosition = pos;
    }
}

public static class NGUITools
{
    /// <summary>
    /// Clones the prefab under the parent and returns the clone.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }
}
