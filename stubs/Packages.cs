// Stand-in for Unity's UI, events and scene manager, and for the TextMeshPro, Input System and
// Cinemachine packages, not their code: only the members that src/ calls.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            listeners.ForEach(call => call(arg0));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        private static int activeIndex;

        // Destroys every object of the current scene and makes the index the active scene.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.DestroyScene();
            activeIndex = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex };
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
    }
}

namespace Cinemachine
{
    public class CinemachineTargetGroup : MonoBehaviour
    {
        public readonly List<(Transform target, float weight, float radius)> members =
            new List<(Transform target, float weight, float radius)>();

        public void AddMember(Transform t, float weight, float radius)
        {
            members.Add((t, weight, radius));
        }

        public void RemoveMember(Transform t)
        {
            int index = FindMember(t);
            if (index >= 0)
            {
                members.RemoveAt(index);
            }
        }

        // The member's index, or -1 when the transform is not a member.
        public int FindMember(Transform t)
        {
            return members.FindIndex(m => m.target == t);
        }
    }
}
