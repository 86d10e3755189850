using UnityEngine;           // all of the Unity API, normally needed

// derived from UiLog to display the lines to the screen
// there can be only one UiDebugLog game object, multiple instances are destroyed
public class UiDebugLog : UiLog
{
    static GameObject mObject = null;

    public override void Awake()
    {
        // A second copy destroys itself, so only the first object stays across level loads.
        if(mObject != null)
        {
            Destroy(gameObject);
            return;
        }
        base.Awake();
        UtDebug.pLogObject = this.gameObject;
        DontDestroyOnLoad(this.gameObject);
        mObject = this.gameObject;
    }
}
