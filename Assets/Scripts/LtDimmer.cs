using UnityEngine;

/// <summary>
/// dimming effect of light by adjusting intensity
/// </summary>
public class LtDimmer : LtAnimBase
{
	public float _StartIntensity = 0;
	public float _EndIntensity = 1;
	
	public override void UpdateValue (float f)
	{
		// Mathf.Lerp clamps f to 0..1.
		this.light.intensity = Mathf.Lerp(_StartIntensity, _EndIntensity, f);
	}
}
