using UnityEngine;

/// <summary>
/// Camera that follows _Avatar from behind and above.
/// </summary>
public class CaAvatarCam : MonoBehaviour
{
	public GameObject _Avatar = null;
	public float _Distance = 6.0f;
	public float _Height = 3.0f;

	public void Init()
	{
		LateUpdate();
	}

	void LateUpdate()
	{
		if (_Avatar == null)
		{
			return;
		}
		Transform target = _Avatar.transform;
		transform.position = target.position - target.forward * _Distance + Vector3.up * _Height;
		transform.LookAt(target);
	}
}
