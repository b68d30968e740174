using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Also lays out in the editor, not only at run time.
/// </summary>
[ExecuteInEditMode]
public class AUIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;

    public float cellWidth = 200f;

    public float cellHeight = 200f;

    /// <summary>
    /// 0 puts all items on one line with no wrap.
    /// </summary>
    public int maxPerLine = 0;

    public bool hideInactive = true;

    public bool repositionNow = false;

    public bool sorted = false;

	public bool RepositionOnEnable;
	public bool IsCenter;     // Флаг для расположения детей в центре.
	public bool AnchorRight; // Определение якоря при выравнимании элементов.


	bool mStarted = false;

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>
    /// Sort the grid items alphabetically.
    /// </summary>
    static public int SortByName(Transform a, Transform b) 
	{
		return string.Compare(a.name, b.name); 
	}

    /// <summary>
    /// Recalculate the position of all elements within the grid.
    /// </summary>
    public void Reposition()
    {
        // A call before Start only raises the flag. Update does the layout on a later frame.
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }

        Transform t = transform;

        int x = 0;
        int y = 0;

        float ofs = 0;
        float ofs2 = 0;

        int count = 0;
        // Counts active children even when hideInactive is false. The count is used only for the
        // centering and right-anchor offsets.
        for (var i = 0; i < t.childCount; i++)
		{
			if (t.GetChild(i).gameObject.activeSelf) count++;
		}
		// The offsets are for one line, which holds at most maxPerLine items.
		if (maxPerLine > 0 && count > maxPerLine) count = maxPerLine;
	
		if (IsCenter)
		{
			// Centering wins over AnchorRight and clears that field for good.
			AnchorRight = false;
			// Определяем оффсет элемента
			if (arrangement == Arrangement.Horizontal)
			{
				// Three items with width 200 give an offset of -200, placing them at -200, 0 and
				// 200.
				ofs = -count / 2f * cellWidth+cellWidth/2;
			}
			else
				{
				// Vertical layouts add ofs to y, so three items with height 200 land at 200, 0 and
				// -200.
				ofs = count / 2f * cellHeight-cellHeight/2;
			}
		}
		
		if (AnchorRight)
		{
			// The last item lands at 0. Three items with width 200 sit at x -400, -200 and 0, and
			// vertical ones with height 200 at y 400, 200 and 0.
			ofs = (arrangement == Arrangement.Horizontal) ? -cellWidth *(count-1) : cellHeight *(count-1);
		}
		
        if (sorted)
        {
            List<Transform> list = new List<Transform>();

            for (int i = 0; i < t.childCount; ++i)
            {
                Transform c = t.GetChild(i);
                if (c)
                {
                    if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
                }
            }
            list.Sort(SortByName);

            for (int i = 0, imax = list.Count; i < imax; ++i)
            {
                Transform c = list[i];

                if (!c.gameObject.activeSelf && hideInactive) continue;

                float depth = c.localPosition.z;
                // Keeps each child's z. Vertical arrangement swaps which axis x and y advance.
                c.localPosition = (arrangement == Arrangement.Horizontal) ?
                    new Vector3(cellWidth * x + ofs, -cellHeight * y + ofs2, depth) :
                    new Vector3(cellWidth * y + ofs2, -cellHeight * x + ofs, depth);

                // After maxPerLine items the next ones start a new line.
                if (++x >= maxPerLine && maxPerLine > 0)
                {
                    x = 0;
                    ++y;
                }
            }
        }
        else
        {
            for (int i = 0; i < t.childCount; ++i)
            {
                Transform c = t.GetChild(i);

                if (!c.gameObject.activeSelf && hideInactive) continue;

                float depth = c.localPosition.z;
                c.localPosition = (arrangement == Arrangement.Horizontal) ?
                    new Vector3(cellWidth * x + ofs, -cellHeight * y + ofs2, depth) :
                    new Vector3(cellWidth * y + ofs2, -cellHeight * x + ofs, depth);

                if (++x >= maxPerLine && maxPerLine > 0)
                {
                    x = 0;
                    ++y;
                }
            }
        }
    }
}
