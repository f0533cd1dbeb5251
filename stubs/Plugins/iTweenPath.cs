// Stand-in for the iTween path component: a named list of points that iTween.MoveTo's "path" follows.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	static readonly List<iTweenPath> all = new List<iTweenPath>();

	void Awake() { all.Add(this); }

	void OnDestroy() { all.Remove(this); }

	/// <summary>The points of the active path of that name, or null when there is none.</summary>
	public static Vector3[] GetPath(string name)
	{
		foreach (iTweenPath p in all)
			if (p && p.enabled && p.gameObject.activeInHierarchy && p.pathName == name)
				return p.nodes.ToArray();
		Debug.Log("iTweenPath: no active path named " + name);
		return null;
	}
}
