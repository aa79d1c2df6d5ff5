/*
 * Holds the scene-wide singleton that other scripts read for the active car, the cameras and the
 * speedometer. The game stays paused at time scale 0 until Open is called. Open picks the car and
 * item for a level index, unpauses, and sets isStart. From then on, Update runs the countdown and
 * feeds car speed to the speedometer. On a wall crash, SwitchCamera and SlowMo show the outside
 * camera at 0.2 time scale.
 */
using UnityEngine;
using AnimationOrTween;

public class FenneVelGame : MonoBehaviour {
	
	public static FenneVelGame Instance;
	
	public bool 	isStart;
	
	public EVP.VehicleController 	carController;
	public GameObject 				player;
	
	public GameObject[]				carModels;
	
	public GameObject[] 			items;
	public GameObject				activeItem;
	public int						levelIndex;
	
	public AudioClip[]				sounds;
	
	public float 					timerCountdown;
	public UI2DSprite 				countdownSprite;
	public TweenScale 				countdownScale;
	public Sprite[] 				countdown;
	
	// Camera 
	public GameObject				cameraInside;
	public GameObject				cameraOutside;
	
	// Speedometer
	public GameObject				speedometer;
	
	// Damage
	public GameObject damage;
	public UILabel	damageLabel;
	
	void Awake()
	{
		Instance = this;
		// Four seconds in total: one blank second, three numbered sprites, then a final sprite
		// until -0.9.
		timerCountdown = 4;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void Start () 
	{
		// Paused here so physics does not run while the select screen is up; Open sets it back to
		// 1.
		Time.timeScale = 0;
		AudioListener.volume = 1;
	}
	
	void Update () 
	{
		if (isStart)
		{
			Countdown();
			Speedometer.Instance.UpdateSpeedometer(carController.speed);
		}
		
	}

	public void SlowMo()
	{
		// Only acts at normal speed, so it never overrides a time scale of 0 or one already
		// slowed.
		if (Time.timeScale == 1)
		{
			Time.timeScale = 0.2f;
		}
	}
	
	private void Countdown()
	{
		// The timer stops falling once it reaches -1, which leaves the final branch hiding the
		// sprite on every later frame.
		if (timerCountdown > -1)
		{
			timerCountdown -= Time.deltaTime;
			if (!countdownSprite.gameObject.activeSelf)
			{
				countdownSprite.gameObject.SetActive(true);
			}
			
		}
		
		// Each one-second band shows one sprite, and the inequality check makes its sound and
		// scale tween fire once per band. For example, 2.5 shows countdown[0], 0.5 shows
		// countdown[2], and -0.5 shows countdown[3] with sounds[0].
		if (timerCountdown >= 3)
		{
			
		}
		else if (timerCountdown >= 2)
		{
			if(countdownSprite.sprite2D != countdown[0])
			{
				countdownSprite.sprite2D = countdown[0];
				FenneVelAudioPlayer.Instance.PlaySound(sounds[1]);
				
				countdownScale.PlayForward();
			}
		}
		else if (timerCountdown >= 1)
		{
			if(countdownSprite.sprite2D != countdown[1])
			{
				countdownSprite.sprite2D = countdown[1];
				FenneVelAudioPlayer.Instance.PlaySound(sounds[1]);
				
				countdownScale.ResetToBeginning();
				countdownScale.PlayForward();
			}
		}
		else if (timerCountdown >= 0)
		{
			if(countdownSprite.sprite2D != countdown[2])
			{
				countdownSprite.sprite2D = countdown[2];
				FenneVelAudioPlayer.Instance.PlaySound(sounds[1]);
				
				countdownScale.ResetToBeginning();
				countdownScale.PlayForward();
			}
		}
		else if (timerCountdown >= -0.9f)
		{
			if(countdownSprite.sprite2D != countdown[3])
			{
				countdownSprite.sprite2D = countdown[3];
				FenneVelAudioPlayer.Instance.PlaySound(sounds[0]);
				
				countdownScale.ResetToBeginning();
				countdownScale.PlayForward();
			}
		}
		else
		{
			countdownSprite.gameObject.SetActive(false);
		}
	}
	
	public void SwitchCamera()
	{
		cameraOutside.SetActive(true);
		cameraInside.SetActive(false);
		
		activeItem.SetActive(false);
	}
	
	public void Open(int levelIndex)
	{
		this.levelIndex = levelIndex;
		Time.timeScale = 1;
		if (items.Length > 0)
		{
            // items and carModels are indexed in parallel, so levelIndex must be valid in both
            // arrays.
            activeItem = items[levelIndex];
			activeItem.SetActive(true);
			
			// Set player
			player = carModels[levelIndex];
			player.SetActive(true);
			
			// Find car controller
			carController = player.GetComponentInChildren<EVP.VehicleController>();
		}
		isStart = true;
	}
}
