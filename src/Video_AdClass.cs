/// <summary>
/// Video ad base adding nothing to AdsClass; AdsVideoControl holds these in order.
/// </summary>
public class Video_AdClass : AdsClass
{
}
