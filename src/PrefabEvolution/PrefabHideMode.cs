/*
 * Two-state enum that tells whether a prefab view is open or closed.
 */
namespace PrefabEvolution
{
    public enum PrefabHideMode
    {
        Open = 0,
        Closed = 1,
    }
}
