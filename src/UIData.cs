/*
 * Keeps a single instance alive across scene loads and bridges to the Android activity through
 * JNI. It caches the UnityPlayer's currentActivity and calls static Java methods on it for ads,
 * purchases and quitting. Methods such as SwitchPay, buysuccess and viewsuccess receive their
 * values as strings. It also keeps a PlayerPrefs record of the days the game was opened, and
 * offers a percentage roll helper.
 */
using System;
using UnityEngine;

public class UIData : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run; any later copy destroys its own GameObject.
    /// </summary>
    public static UIData _Instance = null;
    public int Switch;
    public static AndroidJavaObject s_jo;
    void Awake()
    {
        if (_Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            _Instance = this;
        }
        else if (_Instance != this)
        {
            // Destroy is deferred to the end of the frame, so this duplicate still runs
            // AndroidSingle below.
            Destroy(gameObject);
        }
        AndroidSingle();
        print("awake");

    }
    public void AndroidSingle()
    {
        // s_jo is static, so the lookup runs only while it is still null, normally once per
        // process.
        if (s_jo == null)
        {
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            s_jo = up.GetStatic<AndroidJavaObject>("currentActivity");
            if (s_jo == null) { Debug.LogError("get static object fail***"); }
            else
            {
                Debug.Log("jni init finish");
            }
        }
    }
    public void ShowAd()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("showAdInGame");
        Debug.Log("显示广告0");
    }
    public void ShowAdXX()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("showVideoInGame");
        Debug.Log("显示广告1");
    }
    public void ShowAdZS()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("exitGame", "2");
        Debug.Log("显示广告2");
    }
    public void ShowAdBN()
    {
        Debug.Log("开始调用安卓");
        if (s_jo != null)
        {
            s_jo.CallStatic("showBannerInGame");
        }
        Debug.Log("显示广告3");
    }
    public void hideAdBN()
    {
        Debug.Log("开始调用安卓");
        if (s_jo != null) {
            s_jo.CallStatic("hideBannerInGame");
        }
        Debug.Log("显示广告4");
    }
    public void SwitchPay(string b)
    {
        // int.Parse throws FormatException on non-numeric text.
        Switch = int.Parse(b);
        Debug.Log("==========java调用Unity+++++++++==call set ad switchUnity" + b);
    }
    public  void UnityStar()
    {
        s_jo.CallStatic("JavaStar");
        Debug.Log("==========调用java+++++++++==JavaStar");
    }



    public void buyshow(string pid)
    {

        s_jo.CallStatic("startbuy",pid);
    }





    public static bool isNewDay()
    {
        // AllDay holds long date strings separated by '/'. Contains tests whether today is already
        // recorded; the first call of a day appends today and returns true, and later calls that
        // day return false.
        if (!PlayerPrefs.GetString("AllDay").Contains(DateTime.Now.ToLongDateString()))
        {
            string daysSet = PlayerPrefs.GetString("AllDay");
            PlayerPrefs.SetString("AllDay", daysSet + '/' + DateTime.Now.ToLongDateString());
            return true;
        }
        else
        {
            return false;
        }
    }
    public void QuitGame()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("QuitGame");

        Debug.Log("退出游戏");
    }
    // Update is called once per frame
    void Update()
    {

    }
    public bool Probability(int id)
    {
        // With int bounds, Range excludes the maximum, so roll is 1 to 100. Since the test is roll
        // < id, the chance is (id - 1)%: id 30 succeeds on rolls 1 to 29, which is 29%. An id of 1
        // or less never succeeds, and any id above 100 always does.
        int roll=UnityEngine.Random.Range(1, 101);
        if (roll < id)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void buysuccess(string pid)
    {

        GameObject Mx=GameObject.Find("Menu");
        if (pid == "removeads")
        {
            // Records the removeads purchase as showads = 1, then hides the banner and the adsBtn
            // object. GameObject.Find only returns active objects, so adsBtn must be active at
            // this point.
            PlayerPrefs.SetInt("showads",1);
            hideAdBN();
            GameObject.Find("adsBtn").SetActive(false);

        }
       
       
    }
   public  void viewsuccess()
    {
        // Needs an active object named Script that carries a LevelSelection component in the
        // current scene.
        GameObject.Find("Script").GetComponent<LevelSelection>().unLockNectLevel();
    }

}
