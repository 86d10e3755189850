/*
 * On start, spawns one kart prefab at the spawn point's position and rotation.
 */
using UnityEngine;

public class TestArtSettings : MonoBehaviour
{
    public Transform _KartSpawnPoint;
    public Transform _KartPrefab;

    void Start()
    {
        Instantiate(_KartPrefab, _KartSpawnPoint.position, _KartSpawnPoint.rotation);
    }
}
