using UnityEngine;

public class WillekeurigeBeweging : MonoBehaviour
{
    public float maxBewegingAfstand = 1f; // De maximale afstand die het object kan bewegen
    public float bewegingSnelheid = 2f; // De snelheid van de beweging

    private Vector3 startPositie;
    private Vector3 huidigeDoelPositie;

    private void Start()
    {
        // Every target is offset from this position, so movement stays within maxBewegingAfstand
        // per axis of it.
        startPositie = transform.position;
        BerekenNieuweDoelPositie();
    }

    /// <summary>
    /// Each frame covers bewegingSnelheid*deltaTime of the remaining gap (2*0.016 is about 3%). The
    /// object eases in and never lands exactly, hence the 0.1 threshold.
    /// </summary>
    private void Update()
    {
        // Verplaats het object naar de doelpositie met Lerp
        transform.position = Vector3.Lerp(transform.position, huidigeDoelPositie, bewegingSnelheid * Time.deltaTime);

        // Controleer of het object de doelpositie heeft bereikt
        if (Vector3.Distance(transform.position, huidigeDoelPositie) < 0.1f)
        {
            // Controleer of de huidige doelpositie de startpositie is (wissel dan om)
            if (huidigeDoelPositie == startPositie)
            {
                BerekenNieuweDoelPositie();
            }
            else
            {
                // Every random target is followed by a return to the start, so the motion goes out
                // and back.
                huidigeDoelPositie = startPositie;
            }
        }
    }

    private void BerekenNieuweDoelPositie()
    {
        // Bereken een willekeurige doelpositie binnen het opgegeven bereik
        float randomX = Random.Range(-maxBewegingAfstand, maxBewegingAfstand);
        float randomY = Random.Range(-maxBewegingAfstand, maxBewegingAfstand);
        float randomZ = Random.Range(-maxBewegingAfstand, maxBewegingAfstand);

        huidigeDoelPositie = startPositie + new Vector3(randomX, randomY, randomZ);
    }
}
