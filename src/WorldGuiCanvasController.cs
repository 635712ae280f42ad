/*
 * Colours a ready indicator green or red from the public ready flag, reapplying the colour every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldGuiCanvasController : MonoBehaviour
{
    public Image ReadUp;
    private Color notReadyColor;
    private Color readyColor;
    public bool ready;

    private void Start()
    {
        notReadyColor = Color.red;
        readyColor = Color.green;
        ReadUp.color = notReadyColor;
    }

    private void Update()
    {
        // Because this runs each frame, a direct call to Ready with a different value lasts only
        // until the next frame.
        Ready(ready);
    }

    /// <summary>
    /// just pass in a bool and it activates the correct colour
    /// </summary>
    public void Ready(bool ready)
    {
        if (ready)
        {
            ReadUp.color = readyColor;
        }
        else
        {
            ReadUp.color = notReadyColor;
        }
    }
    
    public void SetReadyUpImageEnabled(bool enabled)
    {
        ReadUp.enabled = enabled;
    }
}
