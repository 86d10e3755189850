using UnityEngine;

[ExecuteInEditMode]
public class WayPointMarker : MonoBehaviour
{
	public Color _GizmoColor;
	public bool _drawLine;
	public Color _lineColor;

	// Use this for initialization
	void Start () {
		// Overwrites the inspector values every time Start runs.
		_GizmoColor = Color.red;
		_lineColor = Color.yellow;
		_drawLine = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDrawGizmos()
	{
		Component[] children = gameObject.GetComponentsInChildren(typeof(Transform));
		int count = 1;
		foreach(Transform child in children)
		{
			// GetComponentsInChildren includes this object, so it is skipped.
			if (gameObject.transform == child) continue;
			
			Gizmos.color = _GizmoColor;
			Gizmos.DrawCube(child.position, Vector3.one);
			// DrawIcon looks the name up in the Assets/Gizmos folder.
			if(child.tag == "Selected") Gizmos.DrawIcon(child.position, "Selected");
			if(_drawLine)
			{
				++count;
				// Wrapping to 1 keeps the index inside children and skips this object.
				if(count >= children.Length) count = 1;
				Gizmos.color = _lineColor;
				Gizmos.DrawLine(child.position, children[count].transform.position);
			}
		}
	}
}
