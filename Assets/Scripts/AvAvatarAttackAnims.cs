using UnityEngine;

/// <summary>
/// Attack animation names chosen by the kind of attack.
/// </summary>
[System.Serializable]
public class AvAvatarAttackAnims
{
    public string _Spin; // choose this when using spinning attack
    public string _Attack;
    public string _JumpBack;
}
