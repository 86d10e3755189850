using UnityEngine;

/// <summary>
/// Drives a light effect back and forth: UpdateValue gets 0 to 1 and back over _Duration seconds.
/// </summary>
public class LtAnimBase : MonoBehaviour
{
	public float _Duration = 1.0f;

	void Update()
	{
		UpdateValue(Mathf.PingPong(Time.time / _Duration, 1.0f));
	}

	public virtual void UpdateValue(float f)
	{
	}
}
