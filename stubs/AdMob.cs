// Stand-in for the ad plug-in on the Main Camera: it receives ShowInterstitial and prints that an
// interstitial was shown.
using UnityEngine;

public class AdMob : MonoBehaviour
{
	void ShowInterstitial ()
	{
		Engine.Print ("Ad: interstitial shown");
	}
}
