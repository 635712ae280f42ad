/*
 * Hands this object's laughTimer to the scene's WinScreenController as its switch delay, one frame
 * after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSwitchController : MonoBehaviour
{
    [SerializeField] private float laughTimer = 5f;
    
    private WinScreenController winScreenController;
    
    private void Start()
    {
        winScreenController = FindObjectOfType<WinScreenController>();
        StartCoroutine(SetCameraSwitchDelay());
    }
    
    private IEnumerator SetCameraSwitchDelay()
    {
        // WinScreenController creates its delay array in its own Start, which has run by then.
        yield return null;  // Wait for one frame (ensures all perviouse awakes or starts did their job.
        
        
        // With no WinScreenController in the scene, no delay is set.
        if (winScreenController != null)
        {
            winScreenController.SetSwitchDelayForPlayer(this, laughTimer);
        }
    }
}
