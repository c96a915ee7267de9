/*
 * Creates an Audience Network banner on awake and loads it while it sits below the screen. It then
 * moves the banner between the bottom edge and that hidden offset.
 */
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

public class FBAds : MonoBehaviour {
    public static FBAds instance;
    private AdView adView;
    private AdPosition currentAdViewPosition;



    void Awake() {
        instance = this;

        adView = new AdView("YOUR_PLACEMENT_ID", AdSize.BANNER_HEIGHT_50);

        adView.Register(gameObject);

        // A y of screen height plus 100 places the banner outside the visible area, which is how
        // CloseFBBanner hides it.
        adView.Show(Screen.height + 100);

        adView.LoadAd();
    }


    public void ShowFBBanner() {

        adView.Show(AdPosition.BOTTOM);
    }

    public void CloseFBBanner() {
        adView.Show(Screen.height + 100);
    }
}
