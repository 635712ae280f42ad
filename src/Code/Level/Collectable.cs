using UnityEngine;

namespace Code.Level
{
    /// <summary>
    /// A power-up that can be taken out of play.
    /// </summary>
    public class Collectable : MonoBehaviour
    {
        public void DestroyCollectable()
        {
            Destroy(gameObject);
        }
    }
}
