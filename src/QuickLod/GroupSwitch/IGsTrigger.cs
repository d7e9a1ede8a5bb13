/*
 * Contract for a named trigger that reports whether it is triggered.
 */
namespace QuickLod.GroupSwitch
{
    public interface IGsTrigger
    {
        bool IsTriggered { get; }
        string Name { get; }
    }
}
