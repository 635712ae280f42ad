using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the screen-space texts. Apart from the controls panel, every field must be assigned in the
/// inspector.
/// </summary>
public class MainGuiCanvasController : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI countDownTextMesh;
    [SerializeField] private RectTransform controlsAction;
    [SerializeField] private TextMeshProUGUI gameTimerTextMesh;
    [SerializeField] private TextMeshProUGUI winTextMesh;

    /*
     * Set countdown text.
     */
    public void SetMainGuiText(string text)
    {
        countDownTextMesh.text = text;
    }

    /*
     * Toggle the countdown text.
     */
    public void ToggleMainGuiTextEnabled(bool isEnabled)
    {
        countDownTextMesh.enabled = isEnabled;
    }

    /*
     * Toggle the canvas gametimer display.
     */
    public void ToggleGameTimerEnabled(bool isEnabled)
    {
        gameTimerTextMesh.enabled = isEnabled;
    }

    /*
     * Toggle controls
     */
    public void ToggleDisableControls(bool isEnabled)
    {
        // The controls panel is optional; without one this call does nothing.
        if (!controlsAction)
        {
            return;
        }

        controlsAction.gameObject.SetActive(isEnabled);
    }

    /*
     * For the timer of the game.
     */
    public void UpdateTimerDisplay(string text)
    {
        gameTimerTextMesh.text = text;
    }

    /*
     * For the winner of the game.
     */
    public void UpdateWinDisplay(string text, Color color)
    {
        winTextMesh.text = text;
        // The colour is replaced on every call along with the text.
        winTextMesh.color = color;
    }
}
