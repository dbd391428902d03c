// Stand-in for the ad service: shows no ad, prints what it is asked to do.
using UnityEngine;

public class ManagerGoogle
{
    public static ManagerGoogle Instance = new ManagerGoogle();

    public void Init()
    {
        MonoBehaviour.print("Init");
    }

    public void ShowFullscreenBanner()
    {
        MonoBehaviour.print("ShowFullscreenBanner");
    }
}
