/*
 * Scrolls a strip of randomly chosen background items to the left and keeps it filled out to at
 * least layerMinWidth. UpdateBG moves each item by distance times depth, destroys the ones that
 * have fully left past x = 0, and then calls CheckAndCreateItem, which appends items one after
 * another until the strip is wide enough. _currentWidth is the shared running total. It always
 * equals the x of the right edge of the last item, so it is reduced by each scroll and is not
 * changed when items are removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CBGLayer : MonoBehaviour
{
    //  背景元素容器
    public  CBGItem[]           bgItemTemplates;

    //  背景的宽度至少是 layerMinWidth
    [HideInInspector]
    public float                layerMinWidth;

    private float               _currentWidth;
    private List<CBGItem>       _bgItems;

    //  深度
    public float                depth   = 1;
    /// <summary>
    /// Its sign flips on each placement, so neighbouring items sit at z = -0.05 and +0.05 and do
    /// not overlap at the same depth.
    /// </summary>
    private float axisZ=0.05f;

    private void Start()
    {
        _currentWidth   = 0;
        _bgItems        = new List<CBGItem>();
        UpdateBG(0);
    }

    public void UpdateBG(float distance)
    {
        float offset = distance*depth;

        // Iterates backwards so that RemoveAt does not skip the next item.
        for(int i = _bgItems.Count-1;i>=0;i--)
        {
            CBGItem item = _bgItems[i];
            item.transform.localPosition -= new Vector3(offset, 0, 0);

            // The item is removed only once its right edge is left of 0, so an item that is partly
            // visible stays.
            if (item.transform.localPosition.x + item.itemWidth < 0)
            {
                _bgItems.RemoveAt(i);
                Destroy(item.gameObject);
            }
        }

        _currentWidth -= offset;
        CheckAndCreateItem();
    }

    private void CheckAndCreateItem()
    {
        // Example with layerMinWidth 10 and items 4 wide: items are placed at x 0, 4 and 8, giving
        // 12. Then UpdateBG(3) at depth 1 lowers this to 9, so one more item is added at x 9.
        if (_currentWidth >= layerMinWidth)
            return;

        int index       = UnityEngine.Random.Range(0, bgItemTemplates.Length);
        CBGItem item    = Instantiate(bgItemTemplates[index]) as CBGItem;
        item.gameObject.SetActive(true);
        item.transform.parent = transform;

        float x = 0;
        if (_bgItems.Count != 0)
        {
            x = _bgItems[_bgItems.Count - 1].itemWidth + _bgItems[_bgItems.Count - 1].transform.localPosition.x;
           
                
        }
        axisZ=-axisZ;
        item.transform.localPosition = new Vector3(x, 0,axisZ);

        _currentWidth += item.itemWidth;
        _bgItems.Add(item);
        CheckAndCreateItem();
    }

 
    void Update() { }
}
