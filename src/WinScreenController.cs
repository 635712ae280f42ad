using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinScreenController : MonoBehaviour
{
    [SerializeField] private Transform[] players;
    private float[] switchDelays;
    private int currentPlayerIndex = 0;
    private Camera mainCamera;
    private Vector3 initialCameraPosition;

    private void Start()
    {
        mainCamera = Camera.main;
        initialCameraPosition = mainCamera.transform.position;
        // One delay per player. All stay zero until each PlayerSwitchController registers its own
        // a frame later.
        switchDelays = new float[players.Length];

        StartCoroutine(SlideCameraWithDelay());
    }

    private IEnumerator SlideCameraWithDelay()
    {
        // Requires at least one player, because index 0 is read before the loop test. That first
        // wait is read immediately, while still zero, so player 0 is shown at once. With three
        // players at 5s each, they appear at about 0s, 5s and 10s.
        do
        {
            // Wacht voor een specifieke tijd en ga vervolgens naar de volgende speler
            yield return new WaitForSeconds(switchDelays[currentPlayerIndex]);
            SwitchToNextPlayer();
        } while (currentPlayerIndex < players.Length);
    }

    private void SwitchToNextPlayer()
    {
        // Guard against calls after the last player has been shown.
        if (currentPlayerIndex >= players.Length)
        {
            return;
        }

        

        // The previous player stops laughing before the next starts, so only one laughs at a time.
        // The last player keeps laughing after the loop ends.
        if (currentPlayerIndex > 0)
        {
            // Check of laatste speler al is geweest en zet laughbool naar false. Dit zorgt er voor dat er niet 3 spelers tegelijkertijd lachen.
            Animator animator = players[currentPlayerIndex - 1].GetComponent<Animator>();
            if (animator != null)
            {
                animator.SetBool("laugh", false);
            }
        }
        
        
        // Bereken de camera's doelpositie op basis van de huidige positie van de speler
        Vector3 targetPosition = new Vector3(players[currentPlayerIndex].position.x, initialCameraPosition.y,
            initialCameraPosition.z);
        
        // Verplaats de camera om de volgende speler in het zicht te richten
        StartCoroutine(MoveCamera(targetPosition));
        
        // Zoek net huidige speler écht  een gameobject is achter te ja.
        Animator currentAnimator = players[currentPlayerIndex].GetComponent<Animator>();
        if (currentAnimator != null)
        {
            // Zet de juiste animatie voor huidige speler
            currentAnimator.SetBool("laugh", true);
        }


        // Ga naar de volgende speler
        if (currentPlayerIndex <= players.Length)
        {
            currentPlayerIndex++;
        }
    }

    /// <summary>
    /// Slides over one second from the camera's current position. Only x follows the player; y and
    /// z stay at the initial camera values.
    /// </summary>
    private IEnumerator MoveCamera(Vector3 targetPosition)
    {
        float elapsedTime = 0f;
        float duration = 1f; // Pas de duur aan naar wens

        Vector3 initialPosition = mainCamera.transform.position;

        while (elapsedTime < duration)
        {
            // The fraction runs from 0 up to just under 1; the assignment after the loop lands
            // exactly on the target.
            mainCamera.transform.position = Vector3.Lerp(initialPosition, targetPosition, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Zorg ervoor dat de camera exact op de doelpositie staat na de beweging
        mainCamera.transform.position = targetPosition;
    }
    
    public void SetSwitchDelayForPlayer(PlayerSwitchController playerController, float delay)
    {
        // Matched by the caller's own transform, so the script must sit on an object listed in
        // players. Any other caller is ignored.
        int playerIndex = System.Array.IndexOf(players, playerController.transform);
        if (playerIndex != -1)
        {
            switchDelays[playerIndex] = delay;
        }
    }
}
