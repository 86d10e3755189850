/*
 * Pairs one pooled powerup transform with a flag marking it as handed out.
 */
using UnityEngine;

public class PowerupTransforms {
	public bool _Active = false;
	public Transform _Transform = null;
}
