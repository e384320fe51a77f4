using UnityEngine;

public class ReadyCameraFollow : MonoBehaviour {
	public static ReadyCameraFollow instance;
	public Transform[] showPoses;
	Transform targetShowPos;
	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void LateUpdate()
	{
		if (Player.gameState == Constant.State_Ready) {
			// Until OpeningShow sets a target, the camera is left where it is.
			if (targetShowPos==null) {
				return;
			}
			// Each frame this closes Time.deltaTime*1.5 of the remaining gap (2.5% at 60 fps), so
			// the glide slows near the target and only approaches it.
			transform.position = Vector3.Lerp(transform.position,targetShowPos.position,Time.deltaTime*1.5f);
			transform.rotation = Quaternion.Lerp(transform.rotation,targetShowPos.rotation,Time.deltaTime*1.5f);
		}
	}
	public void OpeningShow(int showIndex)
	{
		cameraFadeIn();
		Debug.Log("showIndex:"+showIndex);
		Debug.Log("gameObject.name:"+gameObject.name);
		// showPoses holds pairs: the start pose at an even index, its target at the next one.
		// showIndex is 1-based, so 2 gives start showPoses[2] and target showPoses[3].
		transform.position = showPoses[(showIndex-1)*2].position;
		transform.rotation = showPoses[(showIndex-1)*2].rotation;
		targetShowPos = showPoses[(showIndex-1)*2+1];
	}
	// texture that will be drawn in the screen
	public Texture2D fadeTexture;
	
	// color for the fade texture
	private Color mycolor;
	// fade speed
	private float fadeSpeed = 1;
	
	// object depth (used to sorting o draw calls)
	private int drawDepth = -1000;
	// value used to interpolate the color
	private float currentAlpha = 1;
	private float fadeDirection = -1;// < 0 -> fadein  > 0 fadeout
	void OnGUI()
	{
		if (Player.gameState != Constant.State_Ready) {
			return;
		}
		if (GameReadyPanel.ScaleFlgIndex == -1) {
			return;
		}
		// Alpha moves fadeSpeed per second, once a frame on the repaint, so a full fade takes one
		// second. The clamp keeps it within 0..1.
		if (Event.current.type == EventType.Repaint) {
			currentAlpha += fadeDirection * fadeSpeed * Time.deltaTime;
		}
		currentAlpha = Mathf.Clamp01 (currentAlpha);
		mycolor.a = currentAlpha;
		GUI.color = mycolor;
		// A lower depth draws on top, so the fade covers the other GUI.
		GUI.depth = drawDepth;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeTexture);
	}

	// apply the fade effect
	public void cameraFadeIn()
	{
		Debug.Log("ininininininininin");
		currentAlpha = 1;
		// fade will be an fade in
		fadeDirection = -1;
	}
	// apply the fade effect
	public void cameraFadeOut()
	{
		Debug.Log("outoutoutoutoutout");
		currentAlpha = 0;
		// fade will be an fade out
		fadeDirection = 1;
	}
}
