using UnityEngine;

//changed to System.Serial so it's serialized properly... apparently MB automatically serializes
[System.Serializable]
public class AvAvatarJump
{
    public string _JumpAnim;
    public string _SuperJumpAnim;
    public string _FallAnim;
    public string _LandAnim;

    public float _TimeSinceOnGround;
    public float _MinJumpHeight;
    public float _MaxJumpHeight;
    public float _MaxJumpTime;
}
