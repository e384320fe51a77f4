/*
 * Shows this object's position after the camera's ViewportToScreenPoint, once as a warning at
 * start and then as a label every GUI pass.
 */
using UnityEngine;
public class ShowLog: MonoBehaviour {
	private Transform _transform;
	int times;
	float xx;
	public Camera uicamera;
	Vector3 screenPosition;
	void Start()
	{
		// The world position is read as viewport coordinates, so 0..1 spans the screen.
		screenPosition = uicamera.ViewportToScreenPoint(transform.position);
		Debug.LogWarning (screenPosition.x+"           "+screenPosition.y);
	}
	void Update()
	{
		times++;
		if (times%10==0) {
		}
	}
	void OnGUI() {

		GUI.Label(new Rect(0,100,800,800), "FPS:" + uicamera.ViewportToScreenPoint(transform.position));

	}
}
