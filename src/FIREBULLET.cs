/*
 * Declares the three-value enum ANGLE, HOMING, HOMING_Z.
 */
using UnityEngine;

public enum FIREBULLET
{
	ANGLE,
	HOMING,
	HOMING_Z,
}
