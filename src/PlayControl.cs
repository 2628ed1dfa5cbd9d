using UnityEngine;

/// <summary>
/// The player; CameraFollow pulls back by its size level.
/// </summary>
public class PlayControl : MonoBehaviour
{
    public int scalelevel;//体积等级
}
