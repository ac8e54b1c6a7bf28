/// <summary>
/// Banner ad base whose HideBanner and DestroyBanner do nothing until overridden.
/// </summary>
public class Banner_AdClass : AdsClass
{
    public virtual void HideBanner()
    {
    }

    public virtual void DestroyBanner()
    {
    }
}
