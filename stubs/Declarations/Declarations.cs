// Stand-in for the task and scroller add-ons: bare types named only by the declaration files in src/.
using System;
using UnityEngine;

namespace Svelto.Tasks
{
    public interface IRunner
    {
    }

    public class PausableTaskException : Exception
    {
    }

    public class PausableTask
    {
    }
}

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour
    {
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
    }
}
