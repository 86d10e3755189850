/*
 * Builds a waypoint graph from this object's child transforms and searches it for paths, A*-style.
 * Start makes one Waypoint object per child. GenerateLinks, or FindPath on demand, links each
 * waypoint to others at a similar height that have a clear corridor between them. FindPath fills
 * mPathList, which OnDrawGizmos draws in green beside the red links. All searches share the
 * waypoints, their links and their cost fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class NodeGraph : MonoBehaviour {
	public class Waypoint : MonoBehaviour {
		/// <summary>
		/// mAf is mAg plus mAh: path length from the start so far plus straight-line distance to
		/// the destination; mCreator is the previous waypoint on that path.
		/// </summary>
		public float mAf;
		public float mAg;
		public float mAh;
		public int mID;
		public Vector3 mNodePos;
		public List<Waypoint> mChildList = new List<Waypoint>();
		public Waypoint mCreator;
	}

	public int _LayerMask;
	public float _Step = 0.3f;
	public LayerMask _LayerToIgnore = (-1);
	public bool _DrawGizmos = true;
	
	[System.NonSerialized]
	public List<Vector3> mPathList   = new List<Vector3>();
	[System.NonSerialized]
	public List<Waypoint> mWaypointList = new List<Waypoint>();


	List<Waypoint> mOpendList     = new List<Waypoint>();
	List<Waypoint> mClosedList    = new List<Waypoint>();

	public void Start() {
		int i = 0;
		// Inverting the ignore mask gives the layers the rays hit; the default -1 yields 0, so
		// every raycast below then hits nothing.
		_LayerMask = ~_LayerToIgnore.value;

		//Init WayPointList
		foreach(Transform node in transform){
			Waypoint newWayPoint = new GameObject().AddComponent<Waypoint>();
			newWayPoint.mNodePos = node.transform.position;
			newWayPoint.transform.position = node.transform.position;
			newWayPoint.name = node.name;
			newWayPoint.mID = i++;

			mWaypointList.Add(newWayPoint);
		}
	}

	public void DestroyWaypoints() {
		// Destroys the source child transforms, not the Waypoint objects, which are created
		// without a parent.
		foreach(Transform node in transform){
			Destroy(node.transform.gameObject);
		}
	}

	public void  GenerateLinks(float inRadius) {

		foreach(Waypoint node in mWaypointList){
			FindChild(node,inRadius);
		}
	}

	bool checkStep(Vector3 inCurPos,Vector3 inDestPos){
		bool bResult = false;
		RaycastHit  hInf=new RaycastHit();
		// A height change within _Step counts as walkable, e.g. y 1.0 to 1.25 with the default
		// 0.3. Otherwise the ground up to 5 units below the current point must slope 15 to 80
		// degrees.
		if(Mathf.Abs(inCurPos.y - inDestPos.y) <= _Step){
			bResult = true;
		}
		else{
			if(Physics.Linecast(inCurPos,new Vector3(inCurPos.x,inCurPos.y-5,inCurPos.z),out hInf,_LayerMask))
			{
				float angle = Vector3.Angle(hInf.normal,Vector3.up);
				if(angle>15  && angle<80){
					bResult = true;
				}
			}
		}
		return bResult;
	}


	
	bool checkY(Vector3 inCurPos,Vector3 inDestPos){
		if(Mathf.Abs(inCurPos.y - inDestPos.y) <= _Step){
			return true;
		}
		return false;
	}
	
	void FindChild(Waypoint inWaypInst, float inRadius){
		// Another waypoint is linked if checkY passes and two rays, offset inRadius to each side,
		// reach it unblocked, giving a corridor 2 * inRadius wide.
		inWaypInst.mChildList.Clear();
		foreach(Waypoint childInstance in mWaypointList){
			if(childInstance.mID != inWaypInst.mID){		
				if(checkY(inWaypInst.mNodePos,childInstance.mNodePos)){
								
					// LookAt aims forward at the candidate, so the local x offsets below lie
					// sideways to the line between them.
					inWaypInst.transform.LookAt(childInstance.mNodePos);

					float dist = Vector3.Distance(inWaypInst.mNodePos,childInstance.mNodePos);

					if(dist==0){
						UtDebug.Log(" Distance is : " + dist	+ " node0 : " + inWaypInst.name + " node1: " + childInstance.name);
						Debug.Break();
					}

					if(!Physics.Raycast(inWaypInst.transform.TransformPoint(inRadius,0,0),inWaypInst.transform.forward,dist,_LayerMask) && 
					   !Physics.Raycast(inWaypInst.transform.TransformPoint(-inRadius,0,0),inWaypInst.transform.forward,dist,_LayerMask)){
						inWaypInst.mChildList.Add(childInstance);	
					}
				}
			}
		}
	}

	public void FreeChild() {
		foreach(Waypoint node in mWaypointList){
			node.mChildList.Clear();
		}
	}



	/// <summary>
	/// Returns 1 and fills mPathList with waypoint positions followed by inDest, or 0 when no
	/// reached waypoint has a clear line to inDest.
	/// </summary>
	public int FindPath(Vector3 inStart,Vector3 inDest,float inRadius,float inHeight) {
		int Result = -1;
		
		Waypoint lastPoint = null;
		mOpendList.Clear();
		mClosedList.Clear();
		mPathList.Clear();		
		
		foreach(Waypoint node in mWaypointList){
			node.mCreator = null;
		}
		
		// A temporary start waypoint whose mID of -1 matches no graph waypoint; it is destroyed
		// before returning.
		Waypoint newWaypoint = new GameObject().AddComponent<Waypoint>();
		newWaypoint.mID = -1;
		newWaypoint.mAh = Vector3.Distance(inStart,inDest);
		newWaypoint.mAf = newWaypoint.mAh;
		newWaypoint.mNodePos = inStart;
		newWaypoint.transform.position  = inStart;
		
		mOpendList.Add(newWaypoint);
		
		// Direct case: if the destination is reachable from the start in one clear step, the path
		// is just the destination.
		if(checkStep(inStart,inDest))
		{
			newWaypoint.transform.LookAt(inDest);
			float dist = Vector3.Distance(inStart,inDest);
			if(!Physics.Raycast(
				newWaypoint.transform.TransformPoint(inRadius,0,0),
				newWaypoint.transform.forward,dist,
				_LayerMask) 
				&& ! Physics.Raycast(
					newWaypoint.transform.TransformPoint(
						-inRadius,0,0
						),
					newWaypoint.transform.forward,
					dist,
					_LayerMask
				)
			){
				mPathList.Add(inDest);		
				Result = 1;
			}
		}	
		
		if (Result == -1) {
				while (mOpendList.Count != 0) {
				// Takes the open waypoint with the lowest mAf; ties keep the earliest in the list.
				float af = mOpendList[0].mAf;
				int    nodeId = 0;
				int i;
				for (i = 0; i < mOpendList.Count; i++) {
					if (mOpendList[i].mAf < af) {
						af  = mOpendList[i].mAf;
						nodeId = i;
					}
				}        
				// Links are built lazily for waypoints that have none, including the start.
				if (mOpendList[nodeId].mChildList.Count == 0) {
					FindChild(mOpendList[nodeId],inRadius);
				}
				
				mClosedList.Add(mOpendList[nodeId]);
				mOpendList.RemoveAt(nodeId);
				Waypoint lastWaypoint = mClosedList[mClosedList.Count - 1];
				foreach (Waypoint child in lastWaypoint.mChildList)            {					
					int childInOpen = 0;
					// Closed children are skipped; an open child is rerouted through this waypoint
					// if that lowers its mAg.
					foreach(Waypoint closeNode in mClosedList){
						if (child.mID == closeNode.mID) {                          
							childInOpen = 1;                       
							break;                    
						}
					}
					if (childInOpen == 0) {
						foreach(Waypoint openNode in mOpendList){                        
							if (child.mID == openNode.mID) {                          
								childInOpen = 1;                          
								float dist = Vector3.Distance(mClosedList[mClosedList.Count - 1].mNodePos,child.mNodePos);                          
								if (mClosedList[mClosedList.Count - 1].mAg + dist < child.mAg) {                            
									child.mCreator  = mClosedList[mClosedList.Count - 1];                           
									child.mAg = mClosedList[mClosedList.Count - 1].mAg + dist;                            
									child.mAh = Vector3.Distance(child.mNodePos,inDest);                           
									child.mAf  = child.mAg +  child.mAh;                          
								}
							}
						}
						if (childInOpen == 0) {
							child.mCreator = mClosedList[mClosedList.Count - 1];                         
							child.mAg = mClosedList[mClosedList.Count - 1].mAg + Vector3.Distance(mClosedList[mClosedList.Count - 1].mNodePos , child.mNodePos);                      
							child.mAh = Vector3.Distance(child.mNodePos,inDest);                      
							child.mAf = child.mAg + child.mAh;  
							mOpendList.Add(child);                       
						}  
						// The search does not stop early: it empties the open list and keeps the
						// clear-sighted waypoint with the lowest mAf.
						if (checkStep(child.mNodePos,inDest))
						{
							child.transform.LookAt(inDest);
							float dist = Vector3.Distance(child.mNodePos,inDest);
							// Zero distance becomes 0.1 so the rays still have a length.
							if(dist==0){
								dist=0.1f;
							}
							if(!Physics.Raycast(
								child.transform.TransformPoint(inRadius,0,0),child.transform.forward,dist,_LayerMask) && ! Physics.Raycast(child.transform.TransformPoint(-inRadius,0,0),child.transform.forward,dist,_LayerMask)
								){
								if(lastPoint==null){
									lastPoint = child;
								}
								else if(child.mAf < lastPoint.mAf){
									lastPoint = child;
								}
								
							}
						}
					}           
				}        
			}
			
			
			if (lastPoint != null) {
				mPathList.Add(inDest);
				// Walks mCreator links back from lastPoint, inserting each position at the front;
				// positions equal to the start are left out.
				while (lastPoint != null) {
					if (lastPoint.mNodePos != newWaypoint.mNodePos) {
						mPathList.Insert(0,lastPoint.mNodePos);
					}           
					lastPoint = lastPoint.mCreator;
				}
				Result = 1;				
			} else {
				Result = 0;
			}
		}                
		
		Destroy(newWaypoint.gameObject);
		return Result;
	}

	void OnDrawGizmos()  {
		if (_DrawGizmos) {
			Gizmos.color = Color.red;
			foreach(Waypoint node in mWaypointList){
				for (int j = 0; j < node.mChildList.Count; j++) {
					Gizmos.DrawLine(node.mNodePos, node.mChildList[j].mNodePos);
				}
			}
			if (mPathList.Count != 0) {
				Gizmos.color = Color.green;
				for (int i = 0; i < mPathList.Count - 1; i++) {
					Gizmos.DrawLine(mPathList[i],mPathList[i + 1]);
				}
			}   
		}            
	}
}
