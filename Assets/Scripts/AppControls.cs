/*
 * Runs app-wide control of pause, the mission menu, the start and crash screens, scene loading and
 * screen sleep. Pause, menu and start screen all act through the global Time.timeScale and
 * AudioListener.pause, so they share state. ToggleMenu relies on PauseGame flipping IsPaused,
 * which keeps the menu and the pause in step only while nothing else toggles PauseGame in between.
 * Crash plays a clip, shows the crash screens and freezes the game one second later through
 * CrashSound. Scene changes go through SceneSelect, which restores time before the LoadScene
 * coroutine waits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AppControls : MonoBehaviour {


	//Public

	[HideInInspector]
	public bool IsPaused;
	[HideInInspector]
	public bool MenuOpen;
	[HideInInspector]
	public bool Loading;
	[HideInInspector]
	public bool StartScreenOpen;
	public bool UseStartScreen = true;
	public bool SupportMultiRes;
	
	public GameObject FourThreeMenu;
	public GameObject FourThreeStartScreen;
	public GameObject FourThreeCrashScreen;
	public GameObject Menu;
	public GameObject StartScreen;
	public MissionsList MissionsListing;
	public GameObject CrashScreen;
	public GameObject LoadingScreen;

	public bool PreventSleepTimeout;
	public AudioClip CrashClip;
	public bool IsCrashed;
	public static int TimeIndex = 0;
	public bool HDAspect = true;

	private void Start()
	{
		// The first test is covered by the second, so HDAspect is true from 1.5 up: 4:3 (1.33)
		// gives false, while 16:10 (1.6) and 16:9 (1.78) give true.
		if(Camera.main.aspect >= 1.7 || Camera.main.aspect >= 1.5)
		{
			HDAspect = true;
		}
		else
		{
			HDAspect = false;
		}

		IsCrashed = false;
		Time.timeScale = 1.0F;
		if (PreventSleepTimeout == true)
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
		else
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
		// StartScreenOpen begins false, so this call opens the start screen and sets timeScale to
		// 0 with audio paused.
		if (UseStartScreen == true)
		{
			ToggleStartScreen ();
		}
			// SceneManager's static fields survive the scene load, so the mission picked in the
			// earlier scene is activated here by using MissionID as an index into MissionsArray.
			if((SceneManager.MissionSelected == true) && (MissionsListing != null))
			{
				MissionsListing.MissionsArray[SceneManager.MissionID].SetActive(true);
			}
	}

	/// <summary>
	/// TimeIndex is static, so every AppControls shares it and it keeps its value across scene
	/// loads. It runs 0 to 60 inclusive, 61 values, one step per physics tick.
	/// </summary>
	private void FixedUpdate()
	{
		if(TimeIndex < 60)
		{
			TimeIndex++;
		}
		else
		{
			TimeIndex = 0;
		}
	}

	// Update is called once per frame
	void Update () {
		//Exit back to start screen
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			// Escape returns to scene 0 from any scene except 0 and 3. On scene 0 the second check
			// quits instead, and on scene 3 Escape does nothing.
			if ((Application.loadedLevel != 0) && (Application.loadedLevel != 3))
			{
				SceneSelect(0);
			}
		}
	
		//Application Quit on start screen
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			if (Application.loadedLevel == 0)
			{
				//Call some function to quit the game
				Application.Quit ();
			}
		}
	}

	//Mission Menu
	public void ToggleMenu()
	{
		// Both branches call PauseGame, which toggles. Opening the menu therefore pauses and
		// closing it resumes, provided IsPaused was false when the menu opened.
		if (MenuOpen == false)
		{
			MenuOpen = true;
			PauseGame ();
			Menu.SetActive(true);
			FourThreeMenu.SetActive(true);
		} 
		else 
		{
			MenuOpen = false;
			PauseGame ();
			Menu.SetActive(false);
			FourThreeMenu.SetActive(false);
		}
	}

	//Start Screen Display
	public void ToggleStartScreen()
	{
		// Opening sets timeScale to 0 directly and leaves IsPaused untouched. Closing clears
		// IsPaused so a later PauseGame call starts from unpaused.
		if(StartScreenOpen == false)
		{
			StartScreenOpen = true;
			AudioListener.pause = true;
			Time.timeScale = 0.0F;
			StartScreen.SetActive(true);
			FourThreeStartScreen.SetActive(true);
		}
		else
		{
			StartScreenOpen = false;
			Time.timeScale = 1.0F;
			AudioListener.pause = false;
			IsPaused = false;
			StartScreen.SetActive(false);
			FourThreeStartScreen.SetActive(false);
		}
	}

	//Game Pause
	public void PauseGame()
	{
		if (IsPaused == true)
		{
			IsPaused = false;
			AudioListener.pause = false;
			Time.timeScale = 1.0F;

		}
		else
		{
			IsPaused = true;
			AudioListener.pause = true;
			Time.timeScale = 0.0F;
		}
	}

	//Load Scene
	public void SceneSelect(int selected_scene)
	{
		// timeScale must be 1 before the coroutine starts, because WaitForSeconds counts scaled
		// time and would never finish at 0.
		LoadingScreen.SetActive(true);
		Time.timeScale = 1.0F;
		StartCoroutine(LoadScene(selected_scene));
	}

	//Open URL
	public void OpenURL (string url)
	{
		Application.OpenURL (url);
	}

	public void OpenYouTube (string id)
	{
		// The id is concatenated into the embed URL without encoding.
		string url = ("https://www.youtube.com/embed/"+id+"?rel=0&autoplay=1&vq=hd720&modestbranding=1&showinfo=0");
		Application.OpenURL (url);
	}

	//Reset Level
	public void ResetLevel()
	{
		// Audio stays paused through the reload until AudioListener.pause is cleared, which
		// ReturnVolume does.
		AudioListener.pause = true;
		Time.timeScale = 1.0F;
		Application.LoadLevel (Application.loadedLevel);
	}

	//Lose mission
	public void Crash()
	{
		GetComponent<AudioSource>().PlayOneShot (CrashClip);
		StartCoroutine (CrashSound ());
		CrashScreen.SetActive (true);
		FourThreeCrashScreen.SetActive(true);
		IsCrashed = true;
	}
	
	public void ReturnVolume()
	{
		AudioListener.pause = false;
	}

	//Interpolation/Mapping
	public static float MapRange(float InitialValue, float OldMin, float OldMax, float NewMin, float NewMax)
	{
		// Linear remap that extrapolates outside the old range. MapRange(5, 0, 10, 100, 200) gives
		// 5*100/10+100 = 150, and an input of 15 gives 250. OldMin equal to OldMax divides by
		// zero.
		return (InitialValue - OldMin)*(NewMax - NewMin)/(OldMax - OldMin)+NewMin;
	}

	//Play sound before pausing
	IEnumerator CrashSound()
	{
		// The one-second wait in scaled time lets the crash clip play before time and audio stop.
		// PauseGame then toggles IsPaused, which sets it to true when it was false.
		yield return new WaitForSeconds(1.0f);
		AudioListener.pause = true;
		Time.timeScale = 0.0F;
		PauseGame ();
	}

	IEnumerator LoadScene(int selected_scene)
	{
		// The short wait lets at least one frame draw the loading screen that SceneSelect
		// activated before the blocking LoadLevel call.
		yield return new WaitForSeconds(0.01f);
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(selected_scene);
	}
}
