/*
 * Drives the level-select screen by showing one entry of items at a time and cycling through them
 * with wraparound. On Load it passes the chosen index to FenneVelGame.Open and then swaps to the
 * game container. It also switches which control-scheme object is active.
 */
using UnityEngine;

public class FenneVelSelect : MonoBehaviour {

	public static FenneVelSelect Instance;
	
	public GameObject selectContainer;
	public GameObject gameContainer;
	public GameObject controlsContainer;
	public GameObject simpleControl;
	public GameObject accelControl;
	public GameObject uiContainer;
	
	public GameObject[] items;
	
	private int levelIndex;
	private int maxIndex;
	private int prevIndex;
				
	void Awake()
	{
		Instance = this;
		// items must be non-empty, because Start activates items[0].
		maxIndex = items.Length - 1;	
	}
	
	void Start ()
	{
		ShowSelect();
		items[0].SetActive(true);
	}
	
	void Update ()
	{
	
	}
	
	public void SwitchLeft()
	{
		prevIndex = levelIndex;
		// Wraps from the first entry to the last; with 3 items, index 0 goes to 2.
		if (levelIndex == 0)
		{
			levelIndex = maxIndex;
		}
		else
		{
			levelIndex -= 1;
		}
		// Hiding the previous entry first keeps exactly one shown. With a single item both indices
		// are 0, so that item ends up active.
		items[prevIndex].SetActive(false);
		items[levelIndex].SetActive(true);
	}
	
	public void SwitchRight()
	{
		prevIndex = levelIndex;
		if (levelIndex == maxIndex)
		{
			levelIndex = 0;
		}
		else
		{
			levelIndex += 1;
		}
		items[prevIndex].SetActive(false);
		items[levelIndex].SetActive(true);
		
	}
	
	public void ShowSelect()
	{
		selectContainer.SetActive(true);
		gameContainer.SetActive(false);
	}
	
	public void CloseSelect()
	{
		selectContainer.SetActive(false);
		gameContainer.SetActive(true);

	}
	
	public void Load()
	{
		// Open runs before the screen swap, so the car and the time scale are already set when the
		// game container appears.
		FenneVelGame.Instance.Open(levelIndex);
		CloseSelect();
	}
	
    // Controls Chooser
	public void OpenControlsChooser()
	{
		controlsContainer.SetActive(true);
		
	}
	
	public void CloseControlsChooser()
	{
		controlsContainer.SetActive(false);
	}
	
	// Change to acceleration controls using accelerometer
	public void SelectAcceleration()
	{
		simpleControl.SetActive(false);
		accelControl.SetActive(true);
	}
	// Change to simple controls
	public void SelectSimpleControls()
	{
		simpleControl.SetActive(true);
		accelControl.SetActive(false);
	}
	public void CloseControls()
	{
		simpleControl.SetActive(false);
		accelControl.SetActive(false);
	}
}
