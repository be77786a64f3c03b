/*
 * Runs one level's flow: Awake picks a countdown length from the scene index and turns the music
 * object on or off from a stored preference, and Update shows one of four screens for the current
 * state. Update also plays one ad per scene load when the level fails or completes. reduceTime and
 * the waitforreduceTime coroutine call each other once per second, so the countdown runs until
 * time reaches zero or the state becomes Completed. The GamePlay screen appears only after
 * BigShipscript.Istriggr turns true. Button handlers change the state, Time.timeScale or the
 * loaded scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameplayManager : MonoBehaviour
{
	public Text Timer;
	public int time;

	public Camera 	CamSwitch;
	public GameObject ojbsource;

	public enum MainState
	{
		GamePlay,
		LvlFailed,
		Paused,
		Main,
		Completed
	}

	/// <summary>
	/// Set in Awake, so the most recently awakened manager is the one other scripts reach.
	/// </summary>
	static GameplayManager instance;
	/// <summary>
	/// Start sets this true and the first LvlFailed or Completed frame clears it, which limits each
	/// scene load to one ad.
	/// </summary>
	bool  adkey;
	public static GameplayManager Instance
	{
		get
		{
			return instance;
		}
	}
		
	public GameplayManager.MainState CurrentStates;
	public GameplayManager.MainState LastState;
	public GameObject LevelFailed;
	public GameObject PasueScreen;
	public GameObject GamePlayScreen;
	public GameObject LevelComplete;
	public GameObject MassageforUser;
	/// <summary>
	/// Keeps the user message from being shown more than once per load.
	/// </summary>
	int show;
	int click;
	void Awake()
	{
		
		instance = this;
		// Assign Levels time 
		if(Application.loadedLevel == 2)
		{
			time = 50;	
		}
		else if(Application.loadedLevel == 3)
		{
			time = 50;	
		}
		else if(Application.loadedLevel == 4)
		{
			time = 45;	
		}
		else if(Application.loadedLevel == 5)
		{
			time = 40;	
		}
		else if(Application.loadedLevel == 6)
		{
			time = 35;	
		}
		else if(Application.loadedLevel == 7)
		{
			time = 30;	
		}


		// Any value other than 1 disables the music object, including the default of 0 when the
		// key was never saved.
		int	OnMusic = PlayerPrefs.GetInt ("OnMusic");

		if (OnMusic == 1) 
		{

			ojbsource.SetActive (true);

		} 
		else 
		{
			ojbsource.SetActive (	false);
		}
			
	}

		
	void Start()
	{
		adkey = true;
		show = 0;
		Timer.text = "00:"+time ;
	}

	void Update()
	{
		string timeZero;
		timeZero = null;
		// Pads single digits, so 7 reads "00:07" and 45 reads "00:45".
		if(CurrentStates == MainState.GamePlay)
		{
			if(time < 10)
			{
				timeZero = "0";
			}
			Timer.text = "00:" + timeZero + time ;
		}
		switch (CurrentStates)
		{
		case MainState.GamePlay:
			if (BigShipscript.Istriggr == true) 
			{
				if (show == 0) 
				{
					MassageforUser.SetActive (true);
					StartCoroutine ("HideMassageforUser");
					show = 1;
				}

				if (!GamePlayScreen.activeSelf)
				{
					// Restores normal speed in case a pause or level end left time frozen.
					Time.timeScale = 1;
					GamePlayScreen.SetActive (true);
					PasueScreen.SetActive (false);
					LevelComplete.SetActive (false);
					LevelFailed.SetActive (false);
				}
			}
			break;
		case MainState.Paused:
			if (!PasueScreen.activeSelf)
			{
				PasueScreen.SetActive(true);
				GamePlayScreen.SetActive(false);
				LevelComplete.SetActive(false);
				LevelFailed.SetActive(false);
			}
			break;
		case MainState.LvlFailed:
			
			if (adkey) 
			{
				ShowAds.ShowInterstitial ();
				adkey = false;
			}
			
			if(!LevelFailed.activeSelf)
			{
				PasueScreen.SetActive(false);
				GamePlayScreen.SetActive(false);
				LevelComplete.SetActive(false);
				LevelFailed.SetActive(true);
			}
			break;
		case MainState.Completed:
			if (adkey) 
			{
				ShowAds.ShowUnityadd ();
				adkey = false;
			}
			if(!LevelComplete.activeSelf)
			{
				PasueScreen.SetActive(false);
				GamePlayScreen.SetActive(false);
				LevelFailed.SetActive(false);
				LevelComplete.SetActive(true);
			}
			break;
		}
	}

	public void OnPlayClicked()
	{
	
		SoundManger.Instance.playButtonSound2(); 
		Time.timeScale = 1;
	}

	public void OnPausedClick()
	{
		ShowAds.ShowHeyzapp ();
		SoundManger.Instance.playButtonSound2(); 
		CurrentStates = MainState.Paused;
		// WaitForSeconds runs on scaled time, so a scale of 0 also freezes the countdown
		// coroutine.
		Time.timeScale = 0;

	}

	public void OnRestartClick()
	{
		SoundManger.Instance.playButtonSound2(); 
		Time.timeScale = 1;
		Timer.text = string.Empty +time ;
		// Istriggr is static and survives the reload, so it must be cleared here.
		BigShipscript.Istriggr = false;
		Application.LoadLevel(Application.loadedLevel);


	}
	public void OnResumeClick()
	{
		SoundManger.Instance.playButtonSound2(); 
		CurrentStates=MainState.GamePlay;
		Time.timeScale = 1;
	}

	public void OnHomeClick()
	{
		SoundManger.Instance.playButtonSound2(); 
	  	Application.LoadLevel("MainManu");

	 
	}

	//Timer functions
	public void TimerCkeck()
	{
		LastState = CurrentStates;

		if(LastState != MainState.Completed)
		{
		// Fails the level only when the count is exactly zero.
		if(time == 0)
		{
				CurrentStates = MainState.LvlFailed;
			Time.timeScale = 0; 
		}

		}

	}

	public void reduceTime()
	{
		LastState = CurrentStates;

		if(LastState != MainState.Completed)
		{
			// From 3, three decrements one second apart reach 0, and the next call switches to
			// LvlFailed, which ends the chain.
			if(time >0)
			{
				time--;
				StartCoroutine("waitforreduceTime");

			}
			else
			{
				CurrentStates = MainState.LvlFailed;
			}


		}

	}

	public void OnNextLevelClicked()
	{
		Debug.Log("Calling Next Level");
		// Marks the next scene index as unlocked before loading it.
		PlayerPrefs.SetInt("Level_"+(Application.loadedLevel+1) ,1);
		PlayerPrefs.Save();

		Application.LoadLevel(Application.loadedLevel+1);
		Time.timeScale = 1;
	
	}

	IEnumerator waitforreduceTime()
	{
	
		yield return new WaitForSeconds(1);
		reduceTime ();
	}

	public void SwitchCamers()
	{
		// Each call alternates the field of view between 35 and 50.
		if (click == 0) 
		{
			CamSwitch.fieldOfView = 35;
			click = 1;
		} 
		else 
		{
			CamSwitch.fieldOfView = 50;
			click = 0;
		}
	}

	IEnumerator HideMassageforUser()
	{
		// The wait uses scaled time, so the message stays up through any pause.
		yield return new WaitForSeconds(4);
		MassageforUser.SetActive (false);
	}

}
