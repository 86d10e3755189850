/*
 * Exposes an inspector-set array of transforms and defines no behaviour.
 */
using UnityEngine;

public class DecalShadows : MonoBehaviour {
	
	public Transform[] _Objects = null;
}
