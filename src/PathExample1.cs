using UnityEngine;

/// <summary>
/// Runner of Controller1119: walks path point by point and is destroyed after the last point. The
/// prefab sizes path; entries past the rail's children stay null and end the walk there.
/// </summary>
public class PathExample1 : MonoBehaviour {

	const string className = "PathExample1";

	public Transform[] path;
	/// <summary>
	/// Seconds from one point to the next.
	/// </summary>
	public float time = 1f;
	int index;

	void Start () {
		moveNext();
	}

	public void moveNext(){
		if (index < path.Length && path[index] != null) {
			iTween.MoveTo(gameObject, iTween.Hash("position", path[index].position, "time", time, "easetype", "linear", "oncomplete", "moveNext"));
			index++;
		} else {
			Util.print(className, "path end");
			Destroy(gameObject);
		}
	}
}
