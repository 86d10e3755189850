/*
 * Holds an avatar's current and maximum health as serialized integers.
 */
using UnityEngine;

[System.Serializable]
public class AvAvatarHealth
{
    public int _CurrentHealth;
    public int _MaxHealth;
}
