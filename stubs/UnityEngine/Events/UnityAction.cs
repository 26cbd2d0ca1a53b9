// Stand-in for the Unity engine's UnityAction: a parameterless callback for UI events.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
