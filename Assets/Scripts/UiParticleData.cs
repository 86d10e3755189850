/*
 * Serializable particle settings: color animation, minimum and maximum ranges for rotation and
 * rotation speed, and start and end scale.
 */
using System;
using UnityEngine;

[Serializable]
public class UiParticleData
{
	public bool _DoesAnimateColor;
	public Color _StartColor;
	public Color _EndColor;
	public Color[] _ColorTable;
	public float _RotationMin;
	public float _RotationMax;
	public float _RotationSpeedMin;
	public float _RotationSpeedMax;
	public float _StartScale;
	public float _EndScale;
}
