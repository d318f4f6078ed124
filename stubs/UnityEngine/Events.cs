// A stand-in for the Unity engine: src/ only imports this namespace, so it holds one plain type
// to exist (see README.md).
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
