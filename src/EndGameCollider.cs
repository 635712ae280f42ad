/*
 * On collision, removes collectables tagged PowerUp and raises an inspector-assignable event
 * carrying the PlayerInput of a collider tagged Player.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using Code.Level;

[System.Serializable]
public class OnCollideWithPlayerEvent : UnityEvent<PlayerInput>
{
    // This empty class is needed so that the event appears in the inspector
}

public class EndGameCollider : MonoBehaviour
{
    public OnCollideWithPlayerEvent OnCollideWithPlayerEvent = new OnCollideWithPlayerEvent();

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("PowerUp"))
        {
            // DestroyCollectable runs on the Collectable component before its GameObject is
            // destroyed.
            collision.collider.GetComponent<Collectable>().DestroyCollectable();
            Destroy(collision.collider.gameObject);
        }

        if (collision.collider.CompareTag("Player"))
        {
            // Listeners get null if the Player-tagged object has no PlayerInput.
            OnCollideWithPlayerEvent.Invoke(collision.collider.GetComponent<PlayerInput>());
        }
    }
}
