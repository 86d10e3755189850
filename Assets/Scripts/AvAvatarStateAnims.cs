/*
 * Groups the clip names for one avatar sub-state, with fidgets as an array plus a list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AvAvatarStateAnims
{
    public AvAvatarSubState _State;

    public string _Idle;

    public string _Walk;

    public string _Run;
    public string _RunLeft;
    public string _RunRight;

    public string _FaceIn;
    public string _FaceIdle;

    public string[] _Fidgets;

    public List<string> mFidgets;


}
