using UnityEngine;
using System.Collections;

public class ControlCameraGuang : MonoBehaviour {

    public GameObject targetCamera;
    private Transform _transform;
    private bool IsShow;
    
	// Use this for initialization
	void Start () {
        _transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
	
        // The window is strictly between 0 and 12 units ahead of the camera in z.
        if(_transform.position.z-targetCamera.transform.position.z<12 && _transform.position.z - targetCamera.transform.position.z >0)
        {
            // IsShow makes the sound and lights fire once per entry into the window, not every
            // frame.
            if (IsShow == false)
            {
                IsShow = true;
                StartCoroutine("CarStart");
                
            }

            
        }
        else
        {
            if (IsShow == true)
            {
                IsShow = false;
                // Leaving the window stops the sequence and hides both lights, so the next entry
                // starts it again.
                StopCoroutine("CarStart");
                _transform.FindChild("Point_L").gameObject.SetActive(false);
                _transform.FindChild("Point_R").gameObject.SetActive(false);
            }
        }

    }

    IEnumerator CarStart()
    {
        SoundsManager.self.Playfadongji2();
        // The lights come on 0.6 s after the engine sound.
        yield return new WaitForSeconds(0.6f);
        
        _transform.FindChild("Point_L").gameObject.SetActive(true);

        _transform.FindChild("Point_R").gameObject.SetActive(true);
        
    }

}
