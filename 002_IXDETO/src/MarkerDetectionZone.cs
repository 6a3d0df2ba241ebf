/*
 * Runs the marker-detection step of demo scenes, whose names start with "D". A screen overlay with
 * a transparent window waits until the checked marker has stayed inside that window long enough.
 * Init runs on Awake and on every level load: it collects the scene's markers, lets Utils choose a
 * strategy and wires the timer callbacks, while Update feeds the timer one in-zone check per
 * frame. When the timer alarms, the overlay is hidden, onDetect runs, the strategy reveals the
 * content, the demo logic is enabled and the measure button is switched on. In other scenes every
 * ObjectSwitcher is activated at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MarkerDetectionZone : MonoBehaviour, GUIManager.IGUIComponent
{
    public interface IMarkerDetectionStrategy
    {
        void OnLevelWasLoaded();

        void OnMarkerDetection();
    }

    public MarkerDetectionBackGenerator BackGenerator;

    public MarkerDetectionZoneView MarkerDetectionZoneView;

    public MarkerDetectionZoneUtils Utils;

    public MarkerDetectionZoneTimer timer;

    public System.Action onDetect = () =>
    {
    };

    public int MarkerToCheck { get; set; }

    private bool isDemo;

    private List<MarkerObject> allMarkerBeheviour = new List<MarkerObject>();

    public List<MarkerObject> AllMarkerBeheviour { get { return allMarkerBeheviour; } }

    public IMarkerDetectionStrategy MarkerDetectionStrategy;

    void OnLevelWasLoaded(int level)
    {
        Init();
    }

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        // Init replaces onDetect, so listeners must subscribe after Awake and again after each
        // level load.
        onDetect = () =>
        {
        };
        MarkerToCheck = 0;
        AllMarkerBeheviour.Clear();
        allMarkerBeheviour = GameObject.FindObjectsOfType<MarkerObject>().ToList();
        // Must run before CheckItemType, which calls the strategy chosen here.
        Utils.CheckMarkerDetectionStrategy();
        CheckItemType();

        timer.onAlarm = () =>
        {
            timer.Clear();
            EnableAll(false);
            onDetect();
            MarkerDetectionStrategy.OnMarkerDetection();

            if (isDemo)
            {
                Utils.ActivateDemo();
            }

            GUIManager.Instance.MeasureButton.SetEnable(true); //чтобы при переходе в демку активировалась кнопка измерений
        };

        // The overlay is shown only once the marker has been out of the zone for longer than the
        // timer's delay in total.
        timer.onCheckingMoreThenDelay = () =>
            {
                EnableAll(true);
            };
    }

    private void CheckItemType()
    {
        isDemo = Application.loadedLevelName.StartsWith("D");

        if (isDemo)
        {
            MarkerDetectionStrategy.OnLevelWasLoaded();
            StartChecking();
        }
        else
        {
            Utils.ActivateAllSwitchers();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDemo || !timer.IsRunning || AllMarkerBeheviour.Count <= 0)
        {
            return;
        }

        timer.Check = Utils.IsMarkerInZone();
    }

    public void StartChecking(float delay = 2)
    {
        if (timer.IsRunning || Application.loadedLevelName == "MainScene" || Application.loadedLevelName == "SplashScreenScene")
        {
            return;
        }

        timer.Run();
    }

    public void Default()
    {
        onDetect = () =>
        {
        };
    }

    private void EnableAll(bool enable)
    {
        MarkerDetectionZoneView.EnableAll(enable);

        BackGenerator.gameObject.SetActive(enable);
        if (enable)
        {
            BackGenerator.UiTexture.MakePixelPerfect();
            BoxCollider b = BackGenerator.gameObject.GetComponent<BoxCollider>();
            b.size = new Vector3(BackGenerator.UiTexture.width, BackGenerator.UiTexture.height, 0);

            // While the overlay is shown the measure hotkey is disabled; hiding the overlay clears
            // every hotkey restriction.
            GUIManager.Instance.KeyHandler.DisableHotKeys = KeyHandler.DisableHotKey.MEASURE_BUTTON;
        }
        else
        {
            GUIManager.Instance.KeyHandler.DisableHotKeys = KeyHandler.DisableHotKey.NONE;
        }
    }
}
