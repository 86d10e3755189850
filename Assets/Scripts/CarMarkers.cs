/*
 * Holds an array of car marker objects, sized eight by default.
 */
using UnityEngine;

public class CarMarkers : MonoBehaviour
{
    public GameObject[] _CarMarkers = new GameObject[ 8 ];
}
