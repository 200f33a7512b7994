// Stand-in for the AdMob ad components: there is no ad service here, so each call only prints what
// it was asked to show.
using UnityEngine;

public class AdmobMIRETRA : MonoBehaviour
{
	public void showBanner() { Debug.Log("AdmobMIRETRA: banner shown"); }
}

public class AdmobMIRETRA_Interstitial : MonoBehaviour { }

public class AdmobVNTIS : MonoBehaviour
{
	public void showBanner() { Debug.Log("AdmobVNTIS: banner shown"); }
	public void hideBanner() { Debug.Log("AdmobVNTIS: banner hidden"); }
}

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
	public void showInterstitial() { Debug.Log("AdmobVNTIS_Interstitial: interstitial shown"); }
}
