/*
 * Draws a speed-line effect. It spins two child transforms every _FrameSkipCount frames and
 * stretches its own z scale with the target car's speed. pTarget must be set before the first
 * Update, which reads it every frame. Activate switches the component and both children on or off
 * together.
 */
using UnityEngine;

public class SpeedyLines : MonoBehaviour
{
    public float _Speedy1Speed;
    public float _Speedy2Speed;
    public int _FrameSkipCount;
    public float _MaxScale;
    public Transform _Speedy1;
    public Transform _Speedy2;
    public Vector3 _Scale;

    private PhysCar mTarget;
    public PhysCar pTarget
    {
        set
        {
            mTarget = value;
        }
    }

    private int mFrameCount = 0;
    
	void Start () {
        if (_Speedy1 == null || _Speedy2 == null)
        {
            Debug.LogError("Please assign _Speedy1 & _Speedy2 in PfSpeedyLines prefab.");
        }

        // The serialized _Scale is applied once at start, and Update then changes only its z
        // component.
        transform.localScale = _Scale;
	}
	
	
	void Update () {
        if(_Speedy1 == null || _Speedy2 == null)
        {
           return;
        }
        mFrameCount ++;
		// Rotation uses only the counted frame's deltaTime, so a skip count of 3 spins at about a
		// third of the set speed. A count of 0 or less never matches, because mFrameCount reaches
		// 1 first.
		if(mFrameCount == _FrameSkipCount)
        {
            _Speedy1.Rotate(0, 0, _Speedy1Speed*Time.deltaTime);
            _Speedy2.Rotate(0, 0, _Speedy2Speed*Time.deltaTime);
            mFrameCount = 0;
        }

        float scale = 0f;
        if(mTarget.pSpeed >= mTarget.pMinVelocityForSpeedyLines + 10)
        {
            scale = _MaxScale;
            _Scale.z = scale;
        }
        else
        {
            scale = 1f - (mTarget.pMinVelocityForSpeedyLines / mTarget.pSpeed);
            _Scale.z = Mathf.Min(_MaxScale,scale);     
        }
        
		if(_Scale.z >= 0)
		  	transform.localScale = _Scale; 
	}
	
	public void Activate(bool isEnabled)
	{
		enabled = isEnabled;
		if(_Speedy1 != null)
			_Speedy1.gameObject.active = isEnabled;
		if(_Speedy2 != null)
			_Speedy2.gameObject.active = isEnabled;
	}
}
