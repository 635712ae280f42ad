using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class SceneLader : MonoBehaviour
{
    [SerializeField] private Image fadeImage;
    [SerializeField] private int doelSceneIndex = 1; // De index van de scène waarin je wilt overgaan
    [SerializeField] private float fadeSnelheid = 1f; // Pas naar wens aan
    private bool isFading; // True once a key has started the fade

    private void Start()
    {
        // Zorg ervoor dat het zwarte overlay-object in het begin volledig doorzichtig is
        if (fadeImage != null)
        {
            Color c = fadeImage.color;
            c.a = 0f;
            fadeImage.color = c;
        }
    }

    private void Update()
    {
        // Controleer op toetsenbordinvoer of andere gebeurtenissen waarbij je wilt dat er wordt overgegaan
        if (Input.anyKeyDown && !isFading)
        {
            // Runs on the first key press only: a press during the fade starts no second coroutine.
            isFading = true;
            StartCoroutine(FadeAndLoadScene());
        }
    }

    private IEnumerator FadeAndLoadScene()
    {
        // Maak het zwarte overlay-object gradueel zichtbaar
        while (fadeImage.color.a < 1f)
        {
            Color c = fadeImage.color;
            // Alpha rises by fadeSnelheid per second: at 1 the fade takes about one second, at 0.5
            // about two.
            c.a += fadeSnelheid * Time.deltaTime;
            fadeImage.color = c;
            yield return null;
        }

        // Zorg ervoor dat het zwarte overlay-object volledig zwart is voordat je een korte vertraging toevoegt
        Color finalColor = fadeImage.color;
        // The last step can push alpha past 1, so it is set to exactly 1.
        finalColor.a = 1f;
        fadeImage.color = finalColor;

        // Voeg een korte vertraging toe voordat je overgaat naar de volgende scène
        yield return new WaitForSeconds(1f); // Pas de vertraging naar wens aan

        // Spring naar de doelterrein
        SceneManager.LoadScene(doelSceneIndex);
    }
}
