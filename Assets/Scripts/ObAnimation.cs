/*
 * Plays the object's default animation after a random delay. With integer arguments, Random.Range
 * gives a whole number of seconds from 0 to 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObAnimation : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("Enable", Random.Range(0, 5));
    }

    public IEnumerator Enable(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.animation.Play();
    }
}
