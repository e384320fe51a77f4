/*
 * Holds one node's position, rotation, arrival time and ease in/out pair, built from explicit
 * values, a field-by-field copy of another node, or a Transform's world pose.
 */
using UnityEngine;

/// <summary>
/// This script stores the location/rotation/arrival-time for a
/// single node.
/// </summary>
public class SplineNode {
	internal Vector3 Point;
	internal Quaternion Rot;
	internal float ArrivalTime;
	internal Vector2 EaseIO;

	internal SplineNode(Vector3 p, Quaternion q, float tArrival, Vector2 io) {
		Point = p;
		Rot = q;
		ArrivalTime = tArrival;
		EaseIO = io;
	}

	internal SplineNode(SplineNode o) {
		Point = o.Point;
		Rot = o.Rot;
		ArrivalTime = o.ArrivalTime;
		EaseIO = o.EaseIO;
	}

	/// <summary>
	/// ArrivalTime and EaseIO keep their zero defaults here.
	/// </summary>
	internal SplineNode(string n, Transform t) {
		Point = t.position;
		Rot = t.rotation;
	}

	public float GetLeaveTime() {
		return ArrivalTime;
	}
}
