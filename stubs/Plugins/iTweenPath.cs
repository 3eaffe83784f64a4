// Stand-in for the iTween plug-in's iTweenPath: a named list of path nodes on a GameObject.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    public static Vector3[] GetPath(string requestedName)
    {
        foreach (var path in Engine.Active<iTweenPath>())
        {
            if (path.pathName == requestedName)
            {
                return path.nodes.ToArray();
            }
        }
        return null;
    }
}
