/*
 * Offers share, tweet and rate actions for UI buttons. ShareButton starts a coroutine that,
 * outside the editor, builds an Android send intent carrying a plain-text invitation with a Google
 * Play link and starts it from the current activity. Sharetweet opens the Twitter tweet-intent
 * address with a URL-escaped query, and RateButton opens the store page for the bundle ID.
 */
using UnityEngine;
using System.Collections;

public class SocialPlug : MonoBehaviour {


	/// < Twitter address to create a new tweet message. 
	private const string Address = "http://twitter.com/intent/tweet";




	/// <summary>
	/// Set for the length of the share coroutine, so a second press while it is running starts
	/// nothing.
	/// </summary>
	private bool isProcessing = false;		

	//Change the version for your application in the whitespace provided
	private string AndroidBundleID = "com.dralanex.tappinghero";
	private string iTunesIDNumber = "12345678";
	private string AppName = "Tapping Hero";




	public void ShareButton()
	{
			
		if (isProcessing == false)
		{
				
			StartCoroutine(ShareScreenshot());
		}

	}



	// Share on other apps



	public IEnumerator ShareScreenshot()
	{
		isProcessing = true;

		// The Android calls wait until the current frame has finished rendering.
		yield return new WaitForEndOfFrame();
			
			// If not running in the editor
			
		if (Application.isEditor == false)
		{


				// Create intent for action send
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
				


			// Add text
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "You should try '" + AppName + "' on Google Play " + "https://play.google.com/store/apps/details?id=" + AndroidBundleID);
				


			intentObject.Call<AndroidJavaObject>("setType", "text/plain");

				
			// Invoke share
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}
		isProcessing = false;


	}




		// Twitter Post
	public void Sharetweet()
	{
		Application.OpenURL(Address 
		                    + "?text=" + WWW.EscapeURL("Come check out '" + AppName + "' on Google Play " + "https://play.google.com/store/apps/details?id=" + AndroidBundleID) 
		                    + "&url=" + WWW.EscapeURL("	")
		                    + "&related=" + WWW.EscapeURL("	")
		                    + "&lang=" + WWW.EscapeURL("en")
		                    );

	}


	//Rate 5
	public void RateButton()
	{
		Application.OpenURL("market://details?id=" + AndroidBundleID);
	}
}
