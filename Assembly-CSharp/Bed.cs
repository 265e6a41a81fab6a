using CnControls;
using UnityEngine;

/// <summary>
/// Interact near the bed while aiming at it hides the player under it; Interact again comes out.
/// </summary>
public class Bed : MonoBehaviour
{
    public bool hide;

    /// <summary>
    /// Where the neighbour stands while it searches this bed.
    /// </summary>
    public Transform neighborWaitPos;

    FpsRaycast player;

    void Start()
    {
        player = FindObjectOfType<FpsRaycast>();
        hide = false;
    }

    void Update()
    {
        float distance = Vector3.Distance(player.transform.position, transform.position);

        if (distance < 3.5f && CnInputManager.GetButtonDown("Interact") && (hide || player.hit.transform.name == transform.name))
        {
            hide = !hide;
            player.playerBedHide = hide;
        }
    }
}
