using UnityEngine;

/// <summary>
/// Animate light color by simple time based lighting
/// </summary>
public class LtColorAnim : LtAnimBase
{
	public Color _StartColor;
	public Color _EndColor;
	
	public override void UpdateValue (float f)
	{
		// Color.Lerp clamps f to 0..1.
		this.light.color = Color.Lerp(this._StartColor, this._EndColor, f);		
	}
}
