using UnityEngine;

// Open URL
public class FenneVelOpenUrl : MonoBehaviour {

	public string andoidURL;

	void Awake()
	{
	}
	
	// Open Android URL
	void OnClick()
	{
		#if UNITY_ANDROID
	    Application.OpenURL(andoidURL);
		#endif
	}
}
