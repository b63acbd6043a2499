using UnityEngine;

/// <summary>
/// Counts the ads watched for the ad mission. No real ad is shown.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public int watchCount;
}
