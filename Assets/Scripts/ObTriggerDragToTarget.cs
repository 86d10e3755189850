/*
 * Pulls objects whose root is on one of the named layers toward _Target while they stay inside
 * this trigger. Awake turns the layer names into layer numbers once. OnTriggerStay compares each
 * root's layer against them and applies an impulse of _DragForce along the unit direction to the
 * target. Without a target, Awake logs an error and the pull never happens.
 */
using UnityEngine;



class ObTriggerDragToTarget : MonoBehaviour
{
    public Transform _Target = null;

    /// <summary>
    /// Each name must match a layer defined in the project; NameToLayer gives -1 for unknown names.
    /// </summary>
    public string[] _LayersToDrag = new string[] { "Vehicle" };

    public float _DragForce = 700.0f;

    // Cached array of layer masks
    private int[] _LayerMasks = null;

    // We don't want an Update() method for performance reasons

    void Awake()
    {
        if (_Target == null)
        {
            Debug.LogError("_Target is not set for: " + gameObject.name + ". DragToTarget won't work.");
            return;
        }

        // Skipped when there is no target, which is why OnTriggerStay checks _Target first.
        _LayerMasks = new int[_LayersToDrag.Length];

        for (int i =  0; i < _LayerMasks.Length; i++)
        {
            _LayerMasks[i] = LayerMask.NameToLayer(_LayersToDrag[i]);
        }
    }


    void OnTriggerStay(Collider col)
    {
        if (_Target == null)
        {
            return;
        }

        // Works on the root object, so every collider of a kart pushes the same body.
        GameObject go_KartGround = col.transform.root.gameObject;

        bool isInLayerMask = false;
        for (int i = 0; i < _LayerMasks.Length; i++)
        {
            if (_LayerMasks[i] == go_KartGround.layer)
            {
                isInLayerMask = true;
                break;
            }
        }

        if (!isInLayerMask)
        {
            return;
        }

        // Normalising keeps the pull the same at any distance: a kart 10 or 50 units away gets the
        // same 700 impulse per step.
        Vector3 dir = ( _Target.position - go_KartGround.transform.position ).normalized;

        go_KartGround.rigidbody.AddForce(dir * _DragForce, ForceMode.Impulse);
    }


};
