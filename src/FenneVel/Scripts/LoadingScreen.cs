/*
 * Polls Application.isLoadingLevel each frame to show an overlay during a level load and hide it
 * afterwards. The LabelUpdate coroutine appends one dot to the prefix every labelUpdateTime
 * seconds and cycles back after three dots.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {

	public static LoadingScreen Instance;
	public bool 	dontDestroy;
	public GameObject 	loadingScreen;
	public UILabel		loadingLabel;
	
	public bool 	isShown;
	
	public string 	labelPerfix = "Loading";
	public float 	labelUpdateTime = 1;	// time in seconds
	private float 	labelUpdateTimer;
	
	private int		currentPoints;
	private int		maxPoints = 3;
			
	void Awake()
	{
		// With dontDestroy set, the object persists across scenes and any later copy destroys
		// itself, so the first Instance is kept.
		if (dontDestroy)
		{
			DontDestroyOnLoad(this.gameObject);
			if (Instance != null)
			{
				Destroy(this.gameObject);
			}
			else
			{
				Instance = this;
			}
		}
		else
		{
			Instance = this;
		}
		loadingScreen.SetActive(false);
		loadingLabel.text = labelPerfix;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Application.isLoadingLevel && !isShown)
	    {
			Show();
		}
		else if (!Application.isLoadingLevel && isShown)
		{
			Hide();
		}
	}
	
	public void Show()
	{
		loadingScreen.SetActive(true);
		isShown = true;
		
		loadingLabel.text = labelPerfix;
	}
	
	public void Hide()
	{
		loadingScreen.SetActive(false);
		isShown = false;
		labelUpdateTimer = 0;
		loadingLabel.text = labelPerfix;
		currentPoints = 0;
		
		StopCoroutine("LabelUpdate");
	}
	
	public IEnumerator LabelUpdate()
	{
		yield return new WaitForSeconds(labelUpdateTime);
		
		// Ticks 1 to 3 add a dot, and tick 4 resets the label to the bare prefix.
		currentPoints++;
		if (currentPoints > maxPoints)
		{
			currentPoints = 0;
			loadingLabel.text = labelPerfix;
		}
		else
		{
			loadingLabel.text += ".";
		}
		// Restarts itself by name so that the string-based StopCoroutine in Hide can end the loop.
		StartCoroutine("LabelUpdate");
	}
	
}
