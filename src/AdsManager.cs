using UnityEngine;

/// <summary>
/// Shows the ad of an ad button and then gives that button's reward: a skill's cooldown ends, or
/// the spent nature touch (slot 5) comes back. Counts the ads watched for the ad mission.
/// The ad is a plain stand-in: it shows nothing and ends at once as watched.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public int watchCount;

    // 광고버튼: 광고를 끝까지 보면 그 버튼의 보상을 줍니다.
    public void ShowRewardedAd(int index)
    {
        watchCount++;
        if (index == 5)
        {
            CryDataTest.Instance.skillManager.coolTimeManager.SetNatureTouchOn();
        }
        else
        {
            CryDataTest.Instance.skillManager.coolTimeManager.ResetCoolTime(index);
        }
    }
}
