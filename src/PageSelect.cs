/*
 * Drag-to-page scrolling: PageSelect keeps the current page and page count, and SelectType1 moves
 * a RectTransform with the pointer. During a drag the page follows the content's offset from the
 * position saved in Awake; on release a quick last movement can step one page; when not dragging,
 * Update eases the content toward the current page's slot.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
public class PageSelect : MonoBehaviour
{
    public int nowPage;
    public int maxPage = 5;
 
}

public class SelectType1 : PageSelect ,IPointerUpHandler, IDragHandler, IPointerDownHandler,IEndDragHandler
{
    public Image upImage;
    public Image downImage;
    public bool draging = false;
    public RectTransform rectTransfrom;
    public bool moveY = false;
    public bool fixLimit;
    public float moveScale = 3;
    public float moveSpeed = 5;
    public float movePageByDragSpeed = 50;
    public bool moveX = true;
    public float pageDistance = 1280f;
    Vector2 dragDelta = Vector2.zero;
    public bool dragable = true;
    public void JumpTo(int page)
    {
        nowPage = Mathf.Clamp(page, 0, maxPage - 1);
    }

    public  void PageStep(int step)
    {
        nowPage += step;
        nowPage = Mathf.Clamp(nowPage, 0, maxPage - 1);
        // Only the first page swaps the up image sprite, loaded from Resources by name.
        if (nowPage == 0)
        {
            upImage.overrideSprite = Resources.Load<Sprite>("level select_up");
            upImage.SetNativeSize();
        }
    }

    void Awake()
    {
        // Rescales pointer deltas to an 800-unit-wide reference; on a 1600-pixel screen this is
        // 0.5.
        screenScale = 800f / Screen.width;
        // Page 0's position; every page target and drag limit is measured from it.
        oldAnchoredPosition = rectTransfrom.anchoredPosition;

    }
     
    public void OnPointerUp(PointerEventData eventData)
    {
    }

    Vector2 oldPosition;
    Vector2 oldAnchoredPosition;
    int oldPage = 0;
    float screenScale;
    CanvasScaler canvasScale;
    public void OnPointerDown(PointerEventData eventData)
    {
        oldPage = nowPage;
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        if (!dragable)
        {
            return;
        }
        draging = false;
        // If the drag already crossed into another page, no extra flick step is added.
        if (nowPage != oldPage)
        {
            return;
        }
        if (moveX)
        {
            // dragDelta is the last drag event's movement in pixels; with the default threshold
            // 50, a final move of 80 to the right goes back one page.
            if (dragDelta.x > movePageByDragSpeed)
            {
                nowPage--;
            }
            if (dragDelta.x < -movePageByDragSpeed)
            {
                nowPage++;
            }
        }
    
        // When both axes are enabled, both can step the page in one release.
        if (moveY)
        {
            if (dragDelta.y > movePageByDragSpeed)
            {
                nowPage--;
            }
            if (dragDelta.y < -movePageByDragSpeed)
            {
                nowPage++;
            }
        }

        if(nowPage < 0)
        {
            nowPage = 0;
        }
        if (nowPage > maxPage-1)
        {
            nowPage = maxPage - 1;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!dragable)
        {
            return;
        }

            var vector = Vector2.zero;
            vector.x = rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x;
            vector.y =  rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y;
            if (moveX)
            {
                // Reads the offset before this event's movement; at pageDistance 1280 an offset of
                // -1900 rounds to page 1 and -2000 to page 2. With both axes on, the Y result
                // wins.
                nowPage = -Mathf.RoundToInt(vector.x / pageDistance);
            }

            if (moveY)
            {
                nowPage = -Mathf.RoundToInt(vector.y / pageDistance);
            }

            if (nowPage < 0)
            {
                nowPage = 0;
            }
            if (nowPage > maxPage - 1)
            {
                nowPage = maxPage - 1;
            }

        
        // A 10-pixel move with moveScale 3 and screenScale 0.5 shifts the content 15 units.
        vector = eventData.delta * moveScale * screenScale;
        if(!moveX)
        {
            vector.x = 0;
        }
        if (!moveY)
        {
            vector.y = 0;
        }
        rectTransfrom.anchoredPosition = rectTransfrom.anchoredPosition + vector;
        // Keeps the offset between 0 and -(maxPage - 1) * pageDistance, which is -5120 for 5 pages
        // of 1280.
        if (fixLimit)
        {
            if (moveX)
            {
                if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x < -((maxPage - 1) * pageDistance))
                {
                    vector = rectTransfrom.anchoredPosition;
                    vector.x = -(maxPage - 1) * pageDistance + oldAnchoredPosition.x;
                    rectTransfrom.anchoredPosition = vector;
                }

                if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x > 0)
                {
                    vector = rectTransfrom.anchoredPosition;
                    vector.x = 0 + oldAnchoredPosition.x;
                    rectTransfrom.anchoredPosition = vector;
                }
            }
            if (moveY)
            {
                if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y < -((maxPage - 1) * pageDistance))
                {
                    vector = rectTransfrom.anchoredPosition;
                    vector.y = -(maxPage - 1) * pageDistance + oldAnchoredPosition.y;
                    rectTransfrom.anchoredPosition = vector;
                }
                if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y > 0)
                {
                    vector = rectTransfrom.anchoredPosition;
                    vector.y = 0 + oldAnchoredPosition.y;
                    rectTransfrom.anchoredPosition = vector;
                }
            }
        }
        // Update's easing stays off while this is true.
        draging = eventData.dragging;
        dragDelta = eventData.delta;
    }

    // Update is called once per frame
    void Update()
    {
        if (!draging)
        {
            if (moveX)
            {
                // Moving a fixed fraction moveSpeed * deltaTime of the remaining distance each
                // frame, about 0.08 at 60 fps with moveSpeed 5, gives an easing that slows as it
                // nears the target.
                rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition, new Vector2(-nowPage * pageDistance + oldAnchoredPosition.x, oldAnchoredPosition.y), moveSpeed * Time.deltaTime);
            }
            if (moveY)
            {
                rectTransfrom.anchoredPosition = Vector2.Lerp(rectTransfrom.anchoredPosition, new Vector2(oldAnchoredPosition.x, -nowPage * pageDistance + oldAnchoredPosition.y), moveSpeed * Time.deltaTime);
            }

        }

    }
}
