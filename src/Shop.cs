using UnityEngine;
using System.Collections.Generic;

public class Shop : MonoBehaviour {

	public GameObject[] shopEntries;

	public GameObject buttonAvailable;
	public GameObject buttonNotAvailable;

	public static Shop _instance = null;
	public static Shop Instance(){
		return _instance;
	}

	void Awake () {
		_instance = this;
	}

	// Use this for initialization
	void Start () {
	
		if(GameManager.Instance().store == STORE.SLIDEME)
		{
			for(int i = 0; i < shopEntries.Length; i++)
			{
				shopEntries[i].SetActive(false);
			}
		}

		if(VungleAd.Instance().IsAdCached())
		{
			SetWatchMovie(true);
		}
		else
		{
			SetWatchMovie(false);
		}
	}


	public void SetWatchMovie(bool pActive)
	{
		if(pActive)
		{
			buttonAvailable.SetActive(true);
			buttonNotAvailable.SetActive(false);
		}
		else
		{
			buttonAvailable.SetActive(false);
			buttonNotAvailable.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void WatchVideo()
	{
#if UNITY_ANDROID
		VungleAd.Instance().PlayAd();
		if(VungleAd.Instance().IsAdCached())
		{
			SetWatchMovie(true);
		}
		else
		{
			SetWatchMovie(false);
		}
		var parameters = new Dictionary<string, string>();
		parameters.Add("Action", "Vungle");
		FlurryAnalytics.Instance().LogEvent("Shop", parameters);
#endif
	}

	public void Diamond01()
	{
		SmartIAP.Instance().Purchase("diam_50");
		var parameters = new Dictionary<string, string>();
		parameters.Add("Action", "Buy 50");
		FlurryAnalytics.Instance().LogEvent("Shop", parameters);
	}

	public void Diamond02()
	{
		SmartIAP.Instance().Purchase("diam_140");
		var parameters = new Dictionary<string, string>();
		parameters.Add("Action", "Buy 140");
		FlurryAnalytics.Instance().LogEvent("Shop", parameters);
	}

	public void Diamond03()
	{
		SmartIAP.Instance().Purchase("diam_310");
		var parameters = new Dictionary<string, string>();
		parameters.Add("Action", "Buy 310");
		FlurryAnalytics.Instance().LogEvent("Shop", parameters);
	}

	public void Diamond04()
	{
		SmartIAP.Instance().Purchase("diam_680");
		var parameters = new Dictionary<string, string>();
		parameters.Add("Action", "Buy 680");
		FlurryAnalytics.Instance().LogEvent("Shop", parameters);
	}

	public void Diamond05()
	{
		SmartIAP.Instance().Purchase("diam_1100");
		var parameters = new Dictionary<string, string>();
		parameters.Add("Action", "Buy 1100");
		FlurryAnalytics.Instance().LogEvent("Shop", parameters);
	}
}
