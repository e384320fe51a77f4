/*
 * Pairs one position with one rotation as plain public fields.
 */
using UnityEngine;

public class PositionAndRotationValue {

	public Vector3 p;
	public Quaternion r;

	public PositionAndRotationValue()
	{
	}
}
