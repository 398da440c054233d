// Stand-in for the AdMob ad plug-in (not on these machines): an interstitial request is logged and nothing
// is shown.
using UnityEngine;

public class ShowAdmob
{
    private static readonly ShowAdmob instance = new ShowAdmob();

    public static ShowAdmob Instance
    {
        get { return instance; }
    }

    public void ShowInterstitial(int arg0, int arg1)
    {
        Host.Write("ShowAdmob.ShowInterstitial " + arg0 + " " + arg1);
    }
}
