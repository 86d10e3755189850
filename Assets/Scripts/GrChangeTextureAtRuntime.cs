/*
 * At start, assigns each entry's texture as the main texture of the renderer material at that
 * entry's index.
 */
using UnityEngine;

[System.Serializable]
public class ChangeTextureAtRuntimeData
{
	public int _MaterialIndex;
	public Texture _Texture;
}

public class GrChangeTextureAtRuntime : MonoBehaviour
{
	public ChangeTextureAtRuntimeData[] _Data;
	
	// Use this for initialization
	void Start ()
	{
		for(int i = 0; i < this._Data.Length; ++i)
		{
		 	this.renderer.materials[this._Data[i]._MaterialIndex].mainTexture = this._Data[i]._Texture;
		}
	}
}
