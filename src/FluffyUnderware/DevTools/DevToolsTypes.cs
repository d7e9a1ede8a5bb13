/*
 * Helper types: message and clamping enums, plus interfaces for grouped attributes, singletons
 * that merge a second loaded instance, and pooled objects.
 */
namespace FluffyUnderware.DevTools
{
    public enum DTMessageType
    {
        None = 0,
        Info = 1,
        Warning = 2,
        Error = 3,
    }

    public enum DTValueClamping
    {
        None = 0,
        Min = 1,
        Max = 2,
        /// <summary>
        /// Range is 3, which is Min plus Max as numbers.
        /// </summary>
        Range = 3,
    }

    public interface IDTGroupParsingAttribute
    {
        string Path { get; }
    }

    public interface IDTSingleton
    {
        void MergeDoubleLoaded(IDTSingleton newInstance);
    }

    public interface IPoolable
    {
        void OnBeforePush();
        void OnAfterPop();
    }
}
