/*
 * Adds random shaking and controller rumble to karts while they are inside this trigger. Each
 * physics step, OnTriggerStay kicks any awake, non-kinematic vehicle-layer body moving faster than
 * about 3.16 units/s. It rolls the kart to a random side and pushes it up and sideways.
 * OnTriggerEnter and OnTriggerExit keep mKartsToBump, the player ids of human karts inside,
 * through BumpedPlayerKart. The first id added starts the Vibration coroutine, which runs until
 * the list empties.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class ObBumpyRoadTrigger : MonoBehaviour 
{
	public float _Bumpiness = 0.2f;
    /// <summary>
    /// Holds one entry per enter event, so an id can appear twice; each exit removes one
    /// occurrence.
    /// </summary>
    public List<int> mKartsToBump = new List<int>();

	void OnTriggerStay(Collider col)
	{
		GameObject go_KartGround = col.transform.root.gameObject;
		if (go_KartGround.layer == GameUtilities.mVehicleMask)
		{
			Transform trans = go_KartGround.transform;
			Rigidbody _Rigidbody = trans.rigidbody;
			// A sleeping or kinematic body would ignore or fight the added velocity, so it is left
			// alone.
			if (_Rigidbody.IsSleeping() || (_Rigidbody.isKinematic)) return;
			// Squared speed is compared to avoid a square root: 10 means a speed above about 3.16.
			if (_Rigidbody.velocity.sqrMagnitude > 10f)
			{
				float dir = 1f;
				// Picks the sign from the parity of a 0–999 integer: even gives -1, odd keeps +1.
				if ((int)(1000f * Random.value) % 2 == 0)
				{
					dir = -1;
				}
				// With _Bumpiness 0.2 this adds 0.6 angular velocity about the kart's forward
				// axis, a roll.
				_Rigidbody.AddTorque(trans.root.forward * 3 * _Bumpiness * dir,  ForceMode.VelocityChange);
				// Adds 0.2 upward plus 0.2 toward the rolled side, both as direct velocity changes
				// ignoring mass.
				_Rigidbody.AddForce(Vector3.up * _Bumpiness + trans.root.right * dir * _Bumpiness , ForceMode.VelocityChange);
			}
		}
	}

    void OnTriggerEnter(Collider col)
    {
        Vehicle kart = BumpedPlayerKart(col);
        if (kart != null)
        {
            mKartsToBump.Add((int)kart.pPlayerId);
            // Only the first kart in starts the coroutine; later karts join the loop it is already
            // running.
            if (mKartsToBump.Count == 1)
            {
                StartCoroutine(Vibration());
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        Vehicle kart = BumpedPlayerKart(col);
        if (kart != null)
        {
            mKartsToBump.Remove((int)kart.pPlayerId);
        }
    }

    // A human player's kart whose root is on the vehicle layer, as OnTriggerStay tests it; its player id is its channel.
    Vehicle BumpedPlayerKart(Collider col)
    {
        GameObject root = col.transform.root.gameObject;
        Vehicle kart = root.GetComponent(typeof(Vehicle)) as Vehicle;
        return (root.layer == GameUtilities.mVehicleMask && kart != null && kart.pType == Vehicle.Type.USER) ? kart : null;
    }

    void Vibrate(int channel)
    {
        byte[] data = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0 };
        WiiInput.PlayRumbleMotor(channel, data, 120);
    }

    IEnumerator Vibration()
    {
        while (mKartsToBump.Count > 0)
        {
            // Waits half a second between passes over the list.
            yield return new WaitForSeconds(500f * 0.001f);

            foreach (int i in mKartsToBump)
            {
                // A new pattern starts only after the previous one on that channel has finished,
                // so playbacks never overlap.
                if (!WiiInput.IsRumbleMotorPlaybackPlaying(i))
                {
                    Vibrate(i);
                }
            }
        }
    }
}
