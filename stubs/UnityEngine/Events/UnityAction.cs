// Stand-in for the Unity engine's UnityAction, UnityAction<T0> and UnityEventBase.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }
}
