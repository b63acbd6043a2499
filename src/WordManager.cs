using UnityEngine;

/// <summary>
/// Picks the game's language from the device: Korean on a Korean device, English elsewhere.
/// </summary>
public class WordManager : MonoBehaviour
{
    public bool IsEng
    {
        get { return Application.systemLanguage != SystemLanguage.Korean; }
    }
}
