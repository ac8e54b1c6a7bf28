/*
 * Base for the ad controls; IAPRemoveAds does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class AdsControlClass : MonoBehaviour
{
    public virtual void IAPRemoveAds()
    {
    }
}
