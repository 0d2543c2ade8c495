/*
 * Sets up AdColony with one zone and hooks its callbacks: this object is shown when that zone's ad
 * becomes available, and a shown video adds 300 to the saved totalCollectedCoins and hides it
 * again.
 */
using UnityEngine;

public enum ADCVideoZoneType { None = 0, Interstitial, V4VC }

public class VideoAD : MonoBehaviour {

	public string appVersion = "1.0";
	public string appId = "YOUR_ADCOLONY_APP_ID";
	public string zoneString = "YOUR_ADCOLONY_ZONE_ID";
	
	public void Start() 
	{
		// ConfigureZoneString runs before Configure, so the values it assigns replace any set in
		// the Inspector.
		ConfigureZoneString();
		AdColony.Configure(appVersion, appId, new string[] {zoneString});
		AdColony.OnVideoFinished = OnVideoFinished;
		AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
	}
	
	public void ConfigureZoneString()
	{
		 appId = "YOUR_ADCOLONY_APP_ID";
        
		 zoneString = "YOUR_ADCOLONY_ZONE_ID";
	}

	public void PlayAVideo()
	{
		// Shows the ad only when the zone reports one ready; otherwise it only logs.
		if (AdColony.IsVideoAvailable(zoneString))
		{
			Debug.Log("Play AdColony Video");
			AdColony.ShowVideoAd(zoneString);
		}
		else
		{
			Debug.Log("Video Not Available");	
		}
	}
	
	public void OnAdAvailabilityChange(bool availability, string zoneId)
	{
		if(availability==true)
		{
			if(zoneId==zoneString)
			{
				this.gameObject.SetActive(true);
			}
		}
	}
	
	void OnVideoFinished(bool ad_was_shown)
	{
		if (ad_was_shown)
		{
			Debug.Log("On Video Finished");
			PlayerPrefs.SetFloat("totalCollectedCoins", PlayerPrefs.GetFloat("totalCollectedCoins") + 300);
			this.gameObject.SetActive(false);
		}
	}
}
