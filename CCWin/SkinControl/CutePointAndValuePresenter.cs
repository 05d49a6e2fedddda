namespace CCWin.SkinControl
{
    /// <summary>
    /// Maps PointCount thumb positions onto ValueCount values. With at least as many points as
    /// values each value owns a contiguous span of points; with fewer, each point owns a value and
    /// the values between are shown at the nearest point above. A point always maps back into a
    /// value whose span holds it.
    /// </summary>
    public class CutePointAndValuePresenter
    {
        public int PointCount { get; private set; }

        public int ValueCount { get; private set; }

        public void SetPointAndValueCount(int pointCount, int valueCount)
        {
            PointCount = pointCount;
            ValueCount = valueCount;
        }

        public void GetPointIndexFromValueIndex(int valueIndex, out int minPoint, out int maxPoint)
        {
            long n = PointCount, m = ValueCount;
            if (n <= 0 || m <= 0)
            {
                minPoint = maxPoint = 0;
                return;
            }
            if (n < m)
            {
                minPoint = maxPoint = (int)System.Math.Min(n - 1, (valueIndex * n + m - 1) / m);
                return;
            }
            minPoint = (int)((valueIndex * n + m - 1) / m);
            maxPoint = (int)(((valueIndex + 1) * n + m - 1) / m) - 1;
        }

        public void GetExactValueIndexFromPointIndex(int pointIndex, out int valueIndex)
        {
            if (PointCount <= 0 || ValueCount <= 0)
            {
                valueIndex = 0;
                return;
            }
            if (pointIndex < 0) pointIndex = 0;
            if (pointIndex >= PointCount) pointIndex = PointCount - 1;
            valueIndex = (int)((long)pointIndex * ValueCount / PointCount);
        }
    }
}
