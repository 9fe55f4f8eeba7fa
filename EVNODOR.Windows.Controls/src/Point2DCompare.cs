/*
 * Two IComparer implementations order Point2D values with a 0.0001 tolerance. One compares X first
 * and then Y; the other compares Y first and then X. Coordinates closer than the tolerance count
 * as equal. For example, X values of 1.00003 and 1.00007 tie, so Y decides.
 */
using devDept.Geometry;
using System;
using System.Collections.Generic;

namespace EVNODOR.Windows.Controls
{
    public class Point2DCompareXY : IComparer<Point2D> //X 기준한 Sorting
    {
        public int Compare(Point2D A, Point2D B)
        {
            double error = 0.0001;
            // The same reference, or two nulls, compare equal. A null on either side otherwise
            // falls through to -1.
            if (A == B)
                return 0;
            else if (B != null && A != null && Math.Abs(A.X - B.X) < error)
            {
                if (Math.Abs(A.Y - B.Y) < error)
                    return 0;
                else if(A.Y > B.Y)
                    return 1;
                else return -1;
            }
            else if(B != null && A != null && A.X > B.X)
                return 1;
            else return -1;
        }
    }

    public class Point2DCompareYX : IComparer<Point2D> //Y 기준한 Sorting
    {
        public int Compare(Point2D A, Point2D B)
        {
            double error = 0.0001;
            // This mirrors the X-first comparer with the axes swapped. Y values within 0.0001 tie,
            // and then X decides.
            if (A == B)
                return 0;
            else if (B != null && A != null && Math.Abs(A.Y - B.Y) < error)
            {
                if (Math.Abs(A.X - B.X) < error)
                    return 0;
                else if (A.X > B.X)
                    return 1;
                else return -1;
            }
            else if (B != null && A != null && A.Y > B.Y)
                return 1;
            else return -1;
        }
    }

}
