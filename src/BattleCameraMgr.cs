using UnityEngine;

/// <summary>
/// Battle camera: once Follow is called it keeps its offset from the player, so it moves with
/// him to the next round's spot.
/// </summary>
public class BattleCameraMgr : MonoBehaviour
{
    public GameObject player;
    private Vector3 offset;
    private bool isFollowing = false;

    public void Follow()
    {
        offset = transform.position - player.transform.position;
        isFollowing = true;
    }

    private void LateUpdate()
    {
        if (isFollowing && player != null)
        {
            transform.position = player.transform.position + offset;
        }
    }
}
