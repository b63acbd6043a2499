using UnityEngine;

/// <summary>
/// Plays the idle game's sound effects by number (an index into soundEffects) or by name.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum SoundEffectType
    {
        Button = 0,
    }

    public AudioClip[] soundEffects; // 8: 누나 변신, 15: 황금꽃, 18: 정원 레벨업
    public AudioClip flowerSound;
    AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void StartSound(int index)
    {
        audioSource.PlayOneShot(soundEffects[index]);
    }

    public void StartSound(SoundEffectType type)
    {
        StartSound((int)type);
    }

    // 꽃 소리: isLoop 이면 Stop 까지 되풀이합니다.
    public void FlowerSound(bool isLoop)
    {
        audioSource.loop = isLoop;
        audioSource.clip = flowerSound;
        audioSource.Play();
    }
}
