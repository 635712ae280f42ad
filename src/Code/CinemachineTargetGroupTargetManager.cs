/*
 * Adds and removes players' transforms in a Cinemachine target group and tells whether a transform
 * is already in it.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Code
{
    [RequireComponent(typeof(CinemachineTargetGroup))]
    public class CinemachineTargetGroupTargetManager : MonoBehaviour
    {
        [SerializeField] private CinemachineTargetGroup targetGroup;
        
        public void AddPlayerInputToTargetGroup(PlayerInput playerInput)
        {
            // With weight 1 and radius 0, every player counts equally and as a point.
            targetGroup.AddMember(playerInput.transform, 1, 0);
        }
        
        public void RemovePlayerInputFromTargetGroup(PlayerInput playerInput)
        {
            targetGroup.RemoveMember(playerInput.transform);
        }
        
        public bool IsPlayerInList(Transform playerTransform)
        {
            // FindMember gives -1 for an absent transform.
            return targetGroup.FindMember(playerTransform) >= 0;
        }
    }
}
