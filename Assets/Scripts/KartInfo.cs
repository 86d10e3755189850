/*
 * Holds an inspector-filled table of per-kart acceleration, speed, weight and handling values
 * keyed by kart type.
 */
using System;

public class KartInfo : UnityEngine.MonoBehaviour
{
	#region Member Variables
	public KartData[]	_KartData;
	#endregion

	#region Data Structures
	[Serializable]
	public class KartData
	{
		public KartType		_Kart;
		public float		_Acceleration;
		public float		_Speed;
		public float		_Weight;
		public float		_Handling;
	}
	#endregion
}
