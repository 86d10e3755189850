using System;
using UnityEngine;

[Serializable]
public class UiAnimInfo
{
	public Texture[] _Textures = null;

	//Time for the whole anim
	public float _TotalLength = 1.0f;
}
