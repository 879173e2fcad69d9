/*
 * Adapts view distance and fog to the measured frame rate. Update smooths the frame time every
 * frame. A coroutine started in Start runs once per second: while autoDistance is on, it moves
 * MyGameManager.cameraDistance up when FPS is above 15 and down when FPS is below 15, and it also
 * eases the fog toward the current weather's range. SetCameraDistance applies one distance to the
 * main camera's far plane, the sky camera's near plane, the shadow distance and the world loader,
 * so these stay in step.
 */
using UnityEngine;
using System.Collections;
using Survival.Interface.Game.Settings;
using BelnoFen.Game.Utility.WorldCell;

public class AverageFPS : MonoBehaviour
{
    private const float CHECK_FPS_DELAY = 1.0f;//задержка перед обновлением в секундах
    private const float TARGET_FPS = 15;//минимальный фпс на который ориентируемся
    private const int STEP_CAMERA = 5;//минимальное изменение камеры на шаг
    private static AverageFPS _instance;
    public static AverageFPS instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AverageFPS>();
            }
            return _instance;
        }
    }

    public PanelSettings settings;
    public WorldToCellLoad WorldLoader;
    public TOD_Weather weater;

    private float deltaTime;
    /// <summary>
    /// Starting at TARGET_FPS gives a step of 0 on the first check, which runs inside Start before
    /// any Update, so that check only applies the stored distance.
    /// </summary>
    private float averageValue = TARGET_FPS; //одна из средних показаний
    public float RangeFog;

    private int cameraDistance;
    private Camera mainCamera;
    private Camera skyCamera;

    void Start()
    {
        settings.UpdateAll();
        cameraDistance = MyGameManager.cameraDistance;
        StartCoroutine(ChechFPS());
    }

    void Update()
    {
        if (Time.deltaTime > 0)
        {
            // Moving average of frame time that gives the new frame 10% weight; frames with zero
            // delta are skipped, so 1/deltaTime never divides by zero.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
            // Each frame keeps half the old value and adds half the new FPS reading, so older
            // readings fade by halves.
            averageValue = (averageValue + (1.0f / deltaTime)) / 2;
        }
    }

    IEnumerator ChechFPS()
    {
        while(true)
        {
            if (MyGameManager.autoDistance)
            {
                UpdateCameraDistance();
            }
            UpdateFog();
            yield return new WaitForSeconds(CHECK_FPS_DELAY);
        }
    }

    public void UpdateCameraDistance()
    {
        // The FPS surplus is truncated to an int and then scaled by STEP_CAMERA: an average of
        // 23.7 FPS gives a step of 8, so the distance grows by 40, while 12 FPS gives -3 and a
        // shrink of 15.
        int _step = (int)(averageValue - TARGET_FPS);
        cameraDistance = MyGameManager.cameraDistance;
        // When the distance is already at the limit in the direction of the step, return before
        // the cameras and loader are touched.
        if ((_step > 0 && cameraDistance >= MyGameManager.MaxCameraDistance) ||
            (_step < 0 && cameraDistance <= MyGameManager.MinCameraDistance))
        {
            return;
        }
        cameraDistance = Mathf.Clamp(cameraDistance + (_step * STEP_CAMERA), MyGameManager.MinCameraDistance, MyGameManager.MaxCameraDistance);
        SetCameraDistance(cameraDistance);
    }

    public void SetCameraDistance(int camDistance)
    {
        cameraDistance = camDistance;
        MyGameManager.cameraDistance = cameraDistance;
        SetMainCameraFarClipPlane(cameraDistance);
        SetSkyCamNearClipPlane(cameraDistance);
        // Shadows reach a quarter of the view distance, so 400 gives 100.
        QualitySettings.shadowDistance = cameraDistance / 4f;
        if (WorldLoader){
            WorldLoader.UpdateCameraDistance();
        }
    }

    private void UpdateFog()
    {
        if (!MyGameManager.fog)
        {
            return;
        }
        float _start = 0;
        float _end = 0;
        // In clear weather the fog scales with the view distance: a distance of 500 with RangeFog
        // 1 gives fog from 300 to 500. Any weather type not listed here targets 0 to 0.
        if (weater.Weather == TOD_WeatherType.Clear)
        {
            _start = cameraDistance * 0.6f * RangeFog;
            _end = cameraDistance * RangeFog;
        }
        else if (weater.Weather == TOD_WeatherType.Dust)
        {
            _start = 150;
            _end = 400;
        }
        else if (weater.Weather == TOD_WeatherType.Fog)
        {
            _start = 50;
            _end = 300;
        }
        // Using FadeTime as the Lerp factor moves the fog only part of the way on each one-second
        // check, so it eases instead of jumping.
        RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, _start, weater.FadeTime);
        RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, _end, weater.FadeTime);
    }

    private void SetMainCameraFarClipPlane(float cameraDistance)
    {
        if (mainCamera == null || !mainCamera.gameObject.activeSelf)
        {
            mainCamera = Camera.main;
        }
        if (mainCamera)
        {
            mainCamera.farClipPlane = cameraDistance;
        }
    }

    private void SetSkyCamNearClipPlane(float cameraDistance)
    {
        // The sky camera is found as the "CameraSky" child of the main camera, so
        // SetCameraDistance must resolve the far-plane camera before calling this.
        if (mainCamera && (skyCamera == null || !skyCamera.gameObject.activeSelf))
        {
            Transform _cameraSkyTransform = mainCamera.transform.FindChild("CameraSky");
            if (_cameraSkyTransform)
            {
                skyCamera = _cameraSkyTransform.GetComponent<Camera>();
            }
        }
        if (skyCamera)
        {
            skyCamera.nearClipPlane = cameraDistance;
        }
    }
}
