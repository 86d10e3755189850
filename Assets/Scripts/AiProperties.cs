/// <summary>
/// Defines the properties that will be used for Ai
/// </summary>
[System.Serializable]
public class AiProperties
{
	public AiClass _Class;
	
	/// <summary>
	/// Each stat is a min/max pair, for example a top speed from 188 to 200 by default.
	/// </summary>
	public float _Top_Speed_Min = 188f;
    public float _Top_Speed_Max = 200f;

	public float _Accln_Min = 93f;
    public float _Accln_Max = 100f;

	public float _BoostFact_Max = 32;
    public float _BoostFact_Min = 1;

	public float _BrakeForce = 7.5f;
	
	public float _DistFact = 40;
}
