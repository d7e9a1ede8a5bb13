/*
 * Delegate signatures for scroller events and for buttons inside cell views; handlers receive the
 * scroller or the cell view that raised the event.
 */
using UnityEngine;

namespace EnhancedScrollerDemos.CellEvents
{
    public delegate void CellButtonIntegerClickedDelegate(int value);
    public delegate void CellButtonTextClickedDelegate(string value);
}

namespace EnhancedScrollerDemos.SelectionDemo
{
    public delegate void SelectedChangedDelegate(bool val);
    public delegate void SelectedDelegate(EnhancedUI.EnhancedScroller.EnhancedScrollerCellView cellView);
}

namespace EnhancedUI.EnhancedScroller
{
    public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);
    public delegate void CellViewWillRecycleDelegate(EnhancedScrollerCellView cellView);
    /// <summary>
    /// Handlers get the scroller, a Vector2 value and the scroll position as a float.
    /// </summary>
    public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);
    public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);
    /// <summary>
    /// The snapped cell's index and its data index arrive as two separate ints.
    /// </summary>
    public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);
    public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);
}
