/*
 * Flashes a sprite three times whenever another class sets the static startWarningDraw, then
 * clears the flag. Each flash fades the alpha from 0 up to 1 and back to 0.
 */
using UnityEngine;

/*
 * plane上面的警告 玻璃碎裂，音效配合
 */
public class PlaneWarning : MonoBehaviour 
{
	private SpriteRenderer spriterener;
	public static int warningTimes = 0;
	/*
	 * 播一次动画
	 */
	public static bool startWarningDraw = false;
	public float m_Alpha;
	private Color color;
	private bool isadd = true;
	// Use this for initialization

	void Start () 
	{
		spriterener = this.GetComponent<SpriteRenderer> ();
		// The original RGB is kept and only the alpha changes.
		color = spriterener.color;
		spriterener.color = new Color (color.r,color.g,color.b,m_Alpha);
		gameObject.SetActive(true);
	}
	// Update is called once per frame
	void Update () 
	{
		//透明度先加后减，以完成闪烁效果
		if(startWarningDraw&&warningTimes<3){
			if(isadd){
				/*
				 * 这个为飞机警告声音
				 */
				SoundsManager.self.PlayPlaneWarning();
				// At 0.04 per frame, a fade up takes about 25 frames, and PlayPlaneWarning is
				// called on every one of those rising frames.
				if(m_Alpha<1.0){
					m_Alpha+=0.04f;
				}else{
					m_Alpha=1f;
					isadd = false;
				}
			}else{
				if(m_Alpha>0f){
					m_Alpha-=0.04f;
				}else{
					m_Alpha=0f;
					isadd = true;
					warningTimes++;
					// Resetting the counter lets the next trigger give three flashes again.
					if(warningTimes>=3){
						warningTimes = 0;
						startWarningDraw = false;
					}

				}
			}
			spriterener.color = new Color (color.r,color.g,color.b,m_Alpha);
		}
		}
	}
