/*
 * Lays out level buttons in pages of tileX by tileY cells by cloning a template button and an
 * optional page background. MakeList creates the clones, adds one background per page, positions
 * the buttons and then destroys both templates; Update re-runs the layout every frame while
 * freashPosition is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelListMaker : MonoBehaviour
{
    public GameObject copyLevel;
    public GameObject pagebg;
    public int tileX = 5;
    public int tileY = 2;
    public float tileXDistance = 10;
    public float tileYDistance = 10;
    public float pageDistance = 1280;
    public int makeNumber = 30;
    [HideInInspector]
    public Vector2 positionOffset;
    public bool useYDir = false;
    public bool autoMaker = false ;
    public bool freashPosition = false;
    List<GameObject> list = new List<GameObject>();

    void Awake()
    {
        // The template's position becomes the origin every cell is offset from, so it must be read
        // before the template is destroyed.
        positionOffset = copyLevel.GetComponent<RectTransform>().anchoredPosition;
        if (autoMaker)
        {
            MakeList(makeNumber);
        }
    }

    public int GetPageCountPer()
    {
        return tileX * tileY;
    }

    public int GetLevelPage(int nowlevel)
    {
        // Integer division happens before the rounding, so with 10 per page level 10 gives 0 and
        // level 11 gives 1.
        return Mathf.CeilToInt((nowlevel - 1) / GetPageCountPer());
    }

    

    public List<GameObject> MakeList(int number)
    {
        list.Clear();
        int madeNumber = 0;
        int bgnumber = 0;
        for (int i = 0; i < 1000000; i++)
        {
            var levelItem = GameObject.Instantiate(copyLevel);
            levelItem.transform.SetParent(copyLevel.transform.parent);
            levelItem.transform.localScale = copyLevel.transform.localScale;
            levelItem.name = copyLevel.name + "_" + madeNumber;
            list.Add(levelItem);
            madeNumber++;
            // Checked right after adding, so a number of zero or less still yields one clone.
            if(number <= madeNumber)
            {
                FreashPosition();
                GameObject.Destroy(copyLevel);
                GameObject.Destroy(pagebg);
                return list;
            }
            // With 10 per page a background is made at i 0 and then after each tenth clone (i 9,
            // 19 and so on); since the return above comes first, 30 buttons get backgrounds 0 to 2
            // only.
            if (pagebg != null && (i + 1)/ (tileX * tileY) == bgnumber)
            {
                var pageBg = GameObject.Instantiate(pagebg);
                pageBg.transform.parent = (pagebg.transform.parent);
                pageBg.transform.localScale = pagebg.transform.localScale;
                pageBg.name = pagebg.name + "_" + bgnumber;
                if (useYDir)
                {
                    pageBg.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, bgnumber* pageDistance);
                }
                else
                {
                    pageBg.GetComponent<RectTransform>().anchoredPosition = new Vector2(bgnumber * pageDistance,0);
                }
                // Moved to first sibling so it renders behind the buttons.
                pageBg.GetComponent<RectTransform>().SetSiblingIndex(0);
                bgnumber++;
            }
        }
        return list;
    }

    /// <summary>
    /// Fills page i, row j, column k in order; with 5 by 2 tiles, item 12 lands on page 1, row 0,
    /// column 2, at x 1280 + 20 with default distances.
    /// </summary>
    void FreashPosition()
    {
        int nownumber = 0;
        for (int i = 0; i < 1000000; i++)
        {
            for (int j = 0; j < tileY; j++) {
                for (int k = 0; k < tileX; k++)
                {
                    if (useYDir)
                    {
                        list[nownumber].GetComponent<RectTransform>().anchoredPosition = new Vector2(tileXDistance * k, pageDistance * i + tileYDistance * j)+ positionOffset;
                    }
                    else
                    {
                        list[nownumber].GetComponent<RectTransform>().anchoredPosition = new Vector2(pageDistance * i + tileXDistance * k, tileYDistance * j) + positionOffset;
                    }
                    nownumber++;
                    if (nownumber >= list.Count)
                    {
                        return;
                    }
                }
            }
        }
    }

    private void Update()
    {
        if (list.Count == 0)
        {
            return;
        }
        if (freashPosition)
        {
            FreashPosition();
        }
    }
}
