/*
 * Switches the aircraft view between a cycling list of main cameras and, for chase and cockpit
 * views, sets of directional cameras. It shows or hides the matching HUD pieces and labels for
 * both the wide-screen and the 4:3 layout. ToggleCamera advances CurrentCameraIndex and rebuilds
 * the HUD from the new camera's tag. ChangeCamera picks a directional view inside the current
 * chase or cockpit camera, or returns to it with index 0. The IsCockpit and IsChase flags that
 * ToggleCamera sets drive Update, which fades the forward vector by the nozzle slider in cockpit
 * view. Every widget change is made twice, once per layout, so each pair of arrays must have
 * matching lengths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class CameraController : MonoBehaviour
{
    /// <summary>
    /// Main cameras cycled by ToggleCamera; the tag on each one (CockpitCamera, ChaseCamera,
    /// OrbitCamera, AmbitionCamera, TowerCamera) decides which HUD pieces and label appear.
    /// </summary>
    public AircraftCamera[] AircraftCameras;
    /// <summary>
    /// Indexed directly by ChangeCamera's argument, and index 0 there means going back to the main
    /// chase camera, so slot 0 of this array is only ever switched off and never on.
    /// </summary>
    public AircraftCamera[] ChaseDirectionalCameras;
    /// <summary>
    /// Same indexing as ChaseDirectionalCameras, used while the current main camera is tagged
    /// CockpitCamera.
    /// </summary>
    public AircraftCamera[] CockpitDirectionalCameras;
    /// <summary>
    /// Kept only so ToggleCamera can switch off the camera it is leaving.
    /// </summary>
    private int PreviousCameraIndex;
    /// <summary>
    /// These two name the directional camera that the next ChangeCamera call switches off; both go
    /// back to 0 whenever the main camera changes, so they must always be valid indexes into their
    /// arrays.
    /// </summary>
    private int PreviousDirectionalChaseCameraIndex;
    private int PreviousDirectionalCockpitCameraIndex;
    /// <summary>
    /// Public, so its inspector value chooses the camera that Start turns on.
    /// </summary>
    public int CurrentCameraIndex;
    /// <summary>
    /// Last index passed to ChangeCamera; the cockpit branch sets it back to 0 after choosing a
    /// nonzero view.
    /// </summary>
    public int CurrentDirectionalCameraIndex;

    public GameObject HUD;
    public GameObject InstrumentsBar;
    public GameObject FullPitchLadder;
    public GameObject SimplePitchLadder;
    public GameObject RollIndicator;
    public GameObject FlightPathVector;
    public Image ForwardVector;

    public Slider NozzleSlider;
    public Text CameraLabel;

    /// <summary>
    /// Set only by ToggleCamera, and ChangeCamera leaves them as they are; both stay false until
    /// the first toggle, so Update does nothing before then.
    /// </summary>
    bool IsCockpit;
    bool IsChase;
    /// <summary>
    /// Makes the chase-view restore of the forward vector alpha run once per camera switch instead
    /// of every frame.
    /// </summary>
    bool ForwardVectorToggled;
    
    /// <summary>
    /// Directional buttons, dimmed and locked for orbit and tower views; entry i of
    /// CameraDirectionalControlsActive is the highlight shown while directional view i is selected,
    /// with 0 standing for the main view.
    /// </summary>
    public GameObject[] CameraDirectionalControls;
    public GameObject[] CameraDirectionalControlsActive;

    public GameObject TouchandDragPrompt;
    public GameObject NavCompass;
    public GameObject EngineInstruments;

    //4:3 Screen
    public GameObject FourThreeHUD;
    public GameObject FourThreeInstrumentsBar;
    public GameObject FourThreeFullPitchLadder;
    public GameObject FourThreeSimplePitchLadder;
    public GameObject FourThreeRollIndicator;
    public GameObject FourThreeFlightPathVector;
    public GameObject[] FourThreeCameraDirectionalControls;
    public GameObject[] FourThreeCameraDirectionalControlsActive;
    public Image FourThreeForwardVector;
    public Slider FourThreeNozzleSlider;
    public Text FourThreeCameraLabel;

    public GameObject FourThreeTouchandDragPrompt;
    public GameObject FourThreeNavCompass;
    public GameObject fourThreeEngineInstruments;
    
    /// <summary>
    /// Hides the full ladder, roll indicator, instruments bar and flight path vector, and shows the
    /// compass and engine instruments, on both layouts. HUD, SimplePitchLadder and the label keep
    /// their scene state. If CurrentCameraIndex is outside the array, no camera is enabled.
    /// </summary>
    void Start()
    {
        PreviousDirectionalChaseCameraIndex = 0;
        PreviousDirectionalCockpitCameraIndex = 0;
        RollIndicator.SetActive(false);
        FullPitchLadder.SetActive(false);
        InstrumentsBar.SetActive(false);
        FlightPathVector.SetActive(false);
        FourThreeRollIndicator.SetActive(false);
        FourThreeFullPitchLadder.SetActive(false);
        FourThreeInstrumentsBar.SetActive(false);
        FourThreeFlightPathVector.SetActive(false);
        NavCompass.SetActive(true);
        EngineInstruments.SetActive(true);
        TouchandDragPrompt.SetActive(false);
        FourThreeNavCompass.SetActive(true);
        fourThreeEngineInstruments.SetActive(true);
        FourThreeTouchandDragPrompt.SetActive(false);

        if (AircraftCameras != null)
        {
            for (int i = 0; i < AircraftCameras.Length; i++)
            {
                // Every camera is switched off first and only the one at CurrentCameraIndex gets
                // SetCameraActive(true).
                AircraftCameras[i].SetCameraActive(false);
                if (i == CurrentCameraIndex)
                {
                    AircraftCameras[i].SetCameraActive(true);
                }
            }
        }
    }

    /// <summary>
    /// In cockpit view the forward vector's alpha follows NozzleSlider.value every frame, and the
    /// 4:3 image follows FourThreeNozzleSlider.value. In chase view the alpha is set back to 1 once
    /// through ToggleForwardVector. In any other view nothing changes, so the alpha keeps what the
    /// last cockpit frame left.
    /// </summary>
    void Update()
    {
        if(IsCockpit)
        {
            ForwardVector.color = new Color(ForwardVector.color.r, ForwardVector.color.g, ForwardVector.color.b, NozzleSlider.value);
            FourThreeForwardVector.color = new Color(ForwardVector.color.r, ForwardVector.color.g, ForwardVector.color.b, FourThreeNozzleSlider.value);
        }
        else
        {
            if(IsChase && ForwardVectorToggled == false)
            {
                ToggleForwardVector();
            }
        }
    }

    /// <summary>
    /// Sets both forward vector images to alpha 1 and marks the restore as done until ToggleCamera
    /// clears ForwardVectorToggled.
    /// </summary>
    void ToggleForwardVector()
    {
        ForwardVector.color = new Color(ForwardVector.color.r, ForwardVector.color.g, ForwardVector.color.b, 1f);
        FourThreeForwardVector.color = new Color(ForwardVector.color.r, ForwardVector.color.g, ForwardVector.color.b, 1f);
        ForwardVectorToggled = true;
    }
    /// <summary>
    /// Steps to the next main camera. It first clears all directional state and widgets, then wraps
    /// the index and rebuilds the HUD from the new camera's tag in two passes. The first pass picks
    /// the HUD layout, and the second sets the label and locks the directional buttons for views
    /// that have no directional cameras.
    /// </summary>
    public void ToggleCamera()
    {
        // Cleared so that Update restores the forward vector alpha again if the new camera is a
        // chase camera.
        ForwardVectorToggled = false;
        TouchandDragPrompt.SetActive(false);
        FourThreeTouchandDragPrompt.SetActive(false);
        // Loops by the wide-screen array's length over both arrays, so the 4:3 array must be at
        // least as long.
        for (int i = 0; i < CameraDirectionalControlsActive.Length; i++)
        {
            CameraDirectionalControlsActive[i].SetActive(false);

            FourThreeCameraDirectionalControlsActive[i].SetActive(false);
        }
        IsCockpit = false;
        IsChase = false;
        // The main-view highlight is shown by default; the orbit and tower branches below hide it
        // again.
        CameraDirectionalControlsActive[0].SetActive(true);
        FourThreeCameraDirectionalControlsActive[0].SetActive(true);
        // All directional cameras go off and both previous indexes return to 0, so the next
        // ChangeCamera starts from a known state.
        for (int i = 0; i < CockpitDirectionalCameras.Length; i++)
        {
            CockpitDirectionalCameras[i].SetCameraActive(false);
        }
        for (int i = 0; i < ChaseDirectionalCameras.Length; i++)
        {
            ChaseDirectionalCameras[i].SetCameraActive(false);
        }
        PreviousDirectionalChaseCameraIndex = 0;
        PreviousDirectionalCockpitCameraIndex = 0;

        PreviousCameraIndex = CurrentCameraIndex;
        CurrentCameraIndex++;
        // Wraps around: with 5 cameras, index 4 becomes 5, which is not below 5, so it goes back
        // to 0.
        if (CurrentCameraIndex >= AircraftCameras.Length)
        {
            CurrentCameraIndex = 0;
        }
        AircraftCameras[PreviousCameraIndex].SetCameraActive(false);
        AircraftCameras[CurrentCameraIndex].SetCameraActive(true);
        // These are hidden here and turned back on below only by the branches that want them.
        HUD.SetActive(false);
        FlightPathVector.SetActive(false);
        NavCompass.SetActive(false);
        EngineInstruments.SetActive(false);
        FourThreeHUD.SetActive(false);
        FourThreeFlightPathVector.SetActive(false);
        FourThreeNavCompass.SetActive(false);
        fourThreeEngineInstruments.SetActive(false);
        // Every directional button goes back to full opacity and becomes interactable; the orbit
        // and tower branches dim and lock them again afterwards.
        for (int i = 0; i < CameraDirectionalControls.Length; i++)
        {
            Image image = CameraDirectionalControls[i].GetComponent<Image>();
            image.color = new Color(image.color.r, image.color.g, image.color.b, 1.0f);
            Button button = CameraDirectionalControls[i].GetComponent<Button>();
            button.interactable = true;

            image = FourThreeCameraDirectionalControls[i].GetComponent<Image>();
            image.color = new Color(image.color.r, image.color.g, image.color.b, 1.0f);
            button = FourThreeCameraDirectionalControls[i].GetComponent<Button>();
            button.interactable = true;
        }

        // Cockpit view gets the HUD with full pitch ladder, roll indicator and flight path vector;
        // chase view gets the HUD with the simple ladder; every other tag gets only the
        // instruments bar.
        if (AircraftCameras[CurrentCameraIndex].tag == "CockpitCamera")
        {
            FullPitchLadder.SetActive(true);
           SimplePitchLadder.SetActive(false);
            HUD.SetActive(true);
            InstrumentsBar.SetActive(false);
            RollIndicator.SetActive(true);
            CameraLabel.text = "COCKPIT CAMERA";
            FlightPathVector.SetActive(true);
            IsCockpit = true;
            NavCompass.SetActive(true);
            EngineInstruments.SetActive(true);

            FourThreeFullPitchLadder.SetActive(true);
            FourThreeSimplePitchLadder.SetActive(false);
            FourThreeHUD.SetActive(true);
            FourThreeInstrumentsBar.SetActive(false);
            FourThreeRollIndicator.SetActive(true);
            FourThreeCameraLabel.text = "COCKPIT CAMERA";
            FourThreeFlightPathVector.SetActive(true);
            FourThreeNavCompass.SetActive(true);
            fourThreeEngineInstruments.SetActive(true);
        }
        else if (AircraftCameras[CurrentCameraIndex].tag == "ChaseCamera")
        {
            // The flight path vector was switched off above and is not turned on here, so chase
            // view never shows it.
            FullPitchLadder.SetActive(false);
            HUD.SetActive(true);
            SimplePitchLadder.SetActive(true);
            InstrumentsBar.SetActive(false);
            RollIndicator.SetActive(false);
            CameraLabel.text = "CHASE CAMERA";
            IsChase = true;
            NavCompass.SetActive(true);
            EngineInstruments.SetActive(true);

            FourThreeFullPitchLadder.SetActive(false);
            FourThreeHUD.SetActive(true);
            FourThreeSimplePitchLadder.SetActive(true);
            FourThreeInstrumentsBar.SetActive(false);
            FourThreeRollIndicator.SetActive(false);
            FourThreeCameraLabel.text = "CHASE CAMERA";
            FourThreeNavCompass.SetActive(true);
            fourThreeEngineInstruments.SetActive(true);
        }
        else
        {
            // Orbit, ambition and tower cameras all land here; this branch sets no label, so a tag
            // not matched below keeps the previous camera's label.
            SimplePitchLadder.SetActive(false);
            FullPitchLadder.SetActive(false);
            HUD.SetActive(false);
            InstrumentsBar.SetActive(true);
            RollIndicator.SetActive(false);
            NavCompass.SetActive(false);
            EngineInstruments.SetActive(false);

            FourThreeSimplePitchLadder.SetActive(false);
            FourThreeFullPitchLadder.SetActive(false);
            FourThreeHUD.SetActive(false);
            FourThreeInstrumentsBar.SetActive(true);
            FourThreeRollIndicator.SetActive(false);
            FourThreeNavCompass.SetActive(false);
            fourThreeEngineInstruments.SetActive(false);
        }

        // Second pass: views without directional cameras get their label, lose the main-view
        // highlight, and have their directional buttons set to alpha 0.5 and made
        // non-interactable.
        if (AircraftCameras[CurrentCameraIndex].tag == "OrbitCamera")
        {
            CameraLabel.text = "ORBIT CAMERA";
            CameraDirectionalControlsActive[0].SetActive(false);

            FourThreeCameraLabel.text = "ORBIT CAMERA";
            FourThreeCameraDirectionalControlsActive[0].SetActive(false);
            for (int i = 0; i < CameraDirectionalControls.Length; i++)
            {
                Image image = CameraDirectionalControls[i].GetComponent<Image>();
                image.color = new Color(image.color.r, image.color.g, image.color.b, 0.5f);
                Button button = CameraDirectionalControls[i].GetComponent<Button>();
                button.interactable = false;
                // Only orbit view shows the drag prompt. One coroutine is started on each pass of
                // this loop, so one per directional control, and each hides both prompts about a
                // second later.
                TouchandDragPrompt.SetActive(true);

                image = FourThreeCameraDirectionalControls[i].GetComponent<Image>();
                image.color = new Color(image.color.r, image.color.g, image.color.b, 0.5f);
                button = FourThreeCameraDirectionalControls[i].GetComponent<Button>();
                button.interactable = false;
                FourThreeTouchandDragPrompt.SetActive(true);

                StartCoroutine(RemoveTouchandDragPrompt());
            }
        }
        else if(AircraftCameras[CurrentCameraIndex].tag == "AmbitionCamera")
        {
            // Same as the orbit branch but without the drag prompt.
            CameraLabel.text = "AMBITION TOWER CAM";
            CameraDirectionalControlsActive[0].SetActive(false);

            FourThreeCameraLabel.text = "AMBITION TOWER CAM";
            FourThreeCameraDirectionalControlsActive[0].SetActive(false);
            for (int i = 0; i < CameraDirectionalControls.Length; i++)
            {
                Image image = CameraDirectionalControls[i].GetComponent<Image>();
                image.color = new Color(image.color.r, image.color.g, image.color.b, 0.5f);
                Button button = CameraDirectionalControls[i].GetComponent<Button>();
                button.interactable = false;

                image = FourThreeCameraDirectionalControls[i].GetComponent<Image>();
                image.color = new Color(image.color.r, image.color.g, image.color.b, 0.5f);
                button = FourThreeCameraDirectionalControls[i].GetComponent<Button>();
                button.interactable = false;
            }
        }
        else if (AircraftCameras[CurrentCameraIndex].tag == "TowerCamera")
        {
            CameraLabel.text = "NAS PCOLA TOWER CAM";
            CameraDirectionalControlsActive[0].SetActive(false);

            FourThreeCameraLabel.text = "NAS PCOLA TOWER CAM";
            FourThreeCameraDirectionalControlsActive[0].SetActive(false);
            for (int i = 0; i < CameraDirectionalControls.Length; i++)
            {
                Image image = CameraDirectionalControls[i].GetComponent<Image>();
                image.color = new Color(image.color.r, image.color.g, image.color.b, 0.5f);
                Button button = CameraDirectionalControls[i].GetComponent<Button>();
                button.interactable = false;

                image = FourThreeCameraDirectionalControls[i].GetComponent<Image>();
                image.color = new Color(image.color.r, image.color.g, image.color.b, 0.5f);
                button = FourThreeCameraDirectionalControls[i].GetComponent<Button>();
                button.interactable = false;
            }
        }
    }

    /// <summary>
    /// Only acts on cameras when the current main camera is tagged ChaseCamera or CockpitCamera.
    /// Otherwise it just records the index and hides the compass, engine instruments, prompt and
    /// every highlight. Index 0 returns to the main camera of that kind with its full HUD. Any
    /// other index turns off all main cameras and shows the directional camera at that index with
    /// only the instruments bar. The index must be valid for the directional camera array and for
    /// both highlight arrays.
    /// </summary>
    public void ChangeCamera(int CameraIndex)
    {
        CurrentDirectionalCameraIndex = CameraIndex;
        // Compass and engine instruments are hidden first and only the index 0 branches bring them
        // back, so directional views show neither.
        NavCompass.SetActive(false);
        EngineInstruments.SetActive(false);
        TouchandDragPrompt.SetActive(false);
        FourThreeNavCompass.SetActive(false);
        fourThreeEngineInstruments.SetActive(false);
        FourThreeTouchandDragPrompt.SetActive(false);
        for (int i = 0; i < CameraDirectionalControlsActive.Length; i++)
        {
            CameraDirectionalControlsActive[i].SetActive(false);
            FourThreeCameraDirectionalControlsActive[i].SetActive(false);
        }
        // The chase check runs first and its branches leave CurrentCameraIndex on a chase camera,
        // so the cockpit check below cannot also run in the same call.
        if (AircraftCameras[CurrentCameraIndex].tag == "ChaseCamera")
        {
            // All main cameras go off even for index 0, because the loop below turns the chase one
            // back on.
            for (int i = 0; i < AircraftCameras.Length; i++)
            {
                AircraftCameras[i].SetCameraActive(false);
            }
            for (int i = 0; i < CockpitDirectionalCameras.Length; i++)
            {
                CockpitDirectionalCameras[i].SetCameraActive(false);
            }
            if (CameraIndex == 0)
            {
                for(int i = 0; i < ChaseDirectionalCameras.Length; i++)
                {
                    ChaseDirectionalCameras[i].SetCameraActive(false);
                }
                PreviousDirectionalChaseCameraIndex = 0;
                // Every camera tagged ChaseCamera is enabled and CurrentCameraIndex ends on the
                // last one found; with a single chase camera that is simply its index.
                for(int i = 0; i < AircraftCameras.Length; i++)
                {
                    if(AircraftCameras[i].tag == "ChaseCamera")
                    {
                        AircraftCameras[i].SetCameraActive(true);
                        CurrentCameraIndex = i;
                        FullPitchLadder.SetActive(false);
                        HUD.SetActive(true);
                        SimplePitchLadder.SetActive(true);
                        InstrumentsBar.SetActive(false);
                        RollIndicator.SetActive(false);
                        NavCompass.SetActive(true);
                        EngineInstruments.SetActive(true);

                        FourThreeFullPitchLadder.SetActive(false);
                        FourThreeHUD.SetActive(true);
                        FourThreeSimplePitchLadder.SetActive(true);
                        FourThreeInstrumentsBar.SetActive(false);
                        FourThreeRollIndicator.SetActive(false);
                        FourThreeNavCompass.SetActive(true);
                        fourThreeEngineInstruments.SetActive(true);
                    }
                }
                CameraDirectionalControlsActive[0].SetActive(true);
                FourThreeCameraDirectionalControlsActive[0].SetActive(true);
            }
            else
            {
                // The previous view goes off before the new one comes on: going from view 2 to
                // view 3 switches off entry 2, switches on entry 3, and remembers 3 for the next
                // call.
                ChaseDirectionalCameras[PreviousDirectionalChaseCameraIndex].SetCameraActive(false);
                ChaseDirectionalCameras[CameraIndex].SetCameraActive(true);
                PreviousDirectionalChaseCameraIndex = CameraIndex;
                SimplePitchLadder.SetActive(false);
                FullPitchLadder.SetActive(false);
                HUD.SetActive(false);
                InstrumentsBar.SetActive(true);
                RollIndicator.SetActive(false);
                CameraDirectionalControlsActive[CameraIndex].SetActive(true);

                FourThreeSimplePitchLadder.SetActive(false);
                FourThreeFullPitchLadder.SetActive(false);
                FourThreeHUD.SetActive(false);
                FourThreeInstrumentsBar.SetActive(true);
                FourThreeRollIndicator.SetActive(false);
                FourThreeCameraDirectionalControlsActive[CameraIndex].SetActive(true);
            }
        }

        // Mirrors the chase branch, but index 0 restores the cockpit HUD with full pitch ladder
        // and roll indicator.
        if (AircraftCameras[CurrentCameraIndex].tag == "CockpitCamera")
        {
            for (int i = 0; i < AircraftCameras.Length; i++)
            {
                AircraftCameras[i].SetCameraActive(false);
            }
            for (int i = 0; i < ChaseDirectionalCameras.Length; i++)
            {
                ChaseDirectionalCameras[i].SetCameraActive(false);
            }
            if (CameraIndex == 0)
            {
                for (int i = 0; i < CockpitDirectionalCameras.Length; i++)
                {
                    CockpitDirectionalCameras[i].SetCameraActive(false);
                }
                PreviousDirectionalCockpitCameraIndex = 0;
                for (int i = 0; i < AircraftCameras.Length; i++)
                {
                    if (AircraftCameras[i].tag == "CockpitCamera")
                    {
                        AircraftCameras[i].SetCameraActive(true);
                        CurrentCameraIndex = i;
                        FullPitchLadder.SetActive(true);
                        HUD.SetActive(true);
                        SimplePitchLadder.SetActive(false);
                        InstrumentsBar.SetActive(false);
                        RollIndicator.SetActive(true);
                        NavCompass.SetActive(true);
                        EngineInstruments.SetActive(true);

                        FourThreeFullPitchLadder.SetActive(true);
                        FourThreeHUD.SetActive(true);
                        FourThreeSimplePitchLadder.SetActive(false);
                        FourThreeInstrumentsBar.SetActive(false);
                        FourThreeRollIndicator.SetActive(true);
                        FourThreeNavCompass.SetActive(true);
                        fourThreeEngineInstruments.SetActive(true);
                    }
                }
                CameraDirectionalControlsActive[0].SetActive(true);

                FourThreeCameraDirectionalControlsActive[0].SetActive(true);
            }
            else
            {
                CockpitDirectionalCameras[PreviousDirectionalCockpitCameraIndex].SetCameraActive(false);
                CockpitDirectionalCameras[CameraIndex].SetCameraActive(true);
                PreviousDirectionalCockpitCameraIndex = CameraIndex;
                SimplePitchLadder.SetActive(false);
                FullPitchLadder.SetActive(false);
                HUD.SetActive(false);
                InstrumentsBar.SetActive(true);
                RollIndicator.SetActive(false);
                CameraDirectionalControlsActive[CameraIndex].SetActive(true);
                // Only the cockpit branch resets this after choosing a directional view.
                CurrentDirectionalCameraIndex = 0;

                FourThreeSimplePitchLadder.SetActive(false);
                FourThreeFullPitchLadder.SetActive(false);
                FourThreeHUD.SetActive(false);
                FourThreeInstrumentsBar.SetActive(true);
                FourThreeRollIndicator.SetActive(false);
                FourThreeCameraDirectionalControlsActive[CameraIndex].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides both drag prompts one second after orbit view is chosen. WaitForSeconds counts scaled
    /// time, so the wait stretches while Time.timeScale is reduced and never ends while it is zero.
    /// </summary>
    IEnumerator RemoveTouchandDragPrompt()
    {
        yield return new WaitForSeconds(1);
        TouchandDragPrompt.SetActive(false);
        FourThreeTouchandDragPrompt.SetActive(false);
    }
}
