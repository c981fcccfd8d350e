/*
 * Runs the loading scene. Awake applies the logging level. Start sends device info once, enables
 * immersive mode, initializes the game singletons and starts StartCor. StartCor may auto-connect
 * the login service, then loads the "Game" scene while filling the progress image.
 */
using GoogleAnalytics;
using Welrinor;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Loader : MonoBehaviour
{
	private const string LEVEL_NAME = "Game";
    private const string ppKey = "GaSubmitSystemInfo";

    public WelrinorLog.LoggingLevel logging;
    public Image progressImg;

    void Awake() 
    {
        WelrinorLog.SetLoggingLevel(logging);
    }

    /// <summary>
    /// Sends the device events only on the first run; the flag saved under ppKey stops later
    /// submissions.
    /// </summary>
    public void SubmitSystemInfo() 
    {
        if (!WelrinorPlayerPrefs.GetBool(ppKey))
        {
            Client.SendEventHit("SystemInfo","Device", string.Format("Model={0}, Name={1},Type={2}, OS={3}, Processor={4}",
                UnityEngine.SystemInfo.deviceModel,
                UnityEngine.SystemInfo.deviceName,
                UnityEngine.SystemInfo.deviceType.ToString(),
                UnityEngine.SystemInfo.operatingSystem,
                UnityEngine.SystemInfo.processorCount), -1);

            Client.SendEventHit("SystemInfo", "graphicsMemorySize", UnityEngine.SystemInfo.graphicsMemorySize + "MB", UnityEngine.SystemInfo.graphicsMemorySize);
            Client.SendEventHit("SystemInfo", "systemMemorySize", UnityEngine.SystemInfo.systemMemorySize + "MB", UnityEngine.SystemInfo.systemMemorySize);
            Client.SendEventHit("SystemInfo", "systemLanguage", Application.systemLanguage.ToString(), -1);
            Client.SendEventHit("SystemInfo", "screen", Screen.currentResolution.ToString(), 1);

            // The flag is set after the sends, so it is stored only once every event has been
            // issued.
            WelrinorPlayerPrefs.SetBool(ppKey, true);
        }
    }
    
    void Start()
    {
        SubmitSystemInfo();

        ImmersiveMode.instance.EnableImmersiveMode(); // to enable Immersive Mode for KitKat devices

        // initialize singleton instances
        LocalAnalytics.Instance.Initialize();
        // These managers are initialized synchronously before the coroutine starts, so they are
        // ready before login and the scene load.
        ScoreManager.Instance.Initialize();
        LocalNotifications.Instance.Initialize();
        OneSignalPushNotifications.Instance.Initialize();
        ThemeManager.Instance.Initialize();
        BillingManager.Instance.Initialize();

        StartCoroutine(StartCor());
    }


    IEnumerator StartCor()
    {
        progressImg.fillAmount = 0;
        
		yield return new WaitForSeconds(0.1f);
        
		// Connects only when the login manager allows automatic sign-in.
		if (LoginManager.Instance.CanAutoConnect())
            LoginManager.Instance.Connect();

        yield return new WaitForSeconds(0.5f);

        progressImg.fillAmount = .2f;
        yield return new WaitForSeconds(.2f);

        AsyncOperation levelLoading = Application.LoadLevelAsync(LEVEL_NAME);
        while(!levelLoading.isDone)
        {
            // The bar sits at 0.2 after the fixed delays and adds load progress on top; progress
            // 0.5 shows 0.7.
            progressImg.fillAmount = levelLoading.progress + .2f;
            yield return null;
        }
    }
}
