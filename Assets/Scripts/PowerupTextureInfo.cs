/*
 * Serializable record pairing a powerup type with three icon textures.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerupTextureInfo
{
    public PowerupType _Type;
    public Texture _Icon1;
    public Texture _Icon2;
    public Texture _IconNext;
}
