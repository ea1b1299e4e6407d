// Stand-in for NGUI's UIGrid: lays its active children out in cells, row by row or column by column.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    bool mReposition;

    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (mReposition)
        {
            Reposition();
        }
    }

    // Cell (x, y) of the n-th active child is at (x * cellWidth, -y * cellHeight); a line holds maxPerLine (0: no limit).
    public void Reposition()
    {
        mReposition = false;
        int x = 0;
        int y = 0;
        foreach (Transform t in transform)
        {
            if (!t || !t.gameObject.activeSelf)
            {
                continue;
            }
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
            if (arrangement == Arrangement.Horizontal)
            {
                if (++x >= maxPerLine && maxPerLine > 0)
                {
                    x = 0;
                    ++y;
                }
            }
            else if (++y >= maxPerLine && maxPerLine > 0)
            {
                y = 0;
                ++x;
            }
        }
    }
}
