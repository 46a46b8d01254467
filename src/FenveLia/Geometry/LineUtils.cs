using Autodesk.Revit.DB;

namespace FenveLia.Geometry
{
    public static class CurveUtils
    {
        public static XYZ GetEndPoint(Curve curve, int index) => curve.GetEndPoint(index);
    }

    public static class LineUtils
    {
        /// <summary>
        /// Lines are equal when their end points are, in the same order.
        /// </summary>
        public static bool AreLinesEqual(Line line1, Line line2)
        {
            if (line1 == null || line2 == null)
            {
                return ReferenceEquals(line1, line2);
            }
            return CurveUtils.GetEndPoint(line1, 0).IsAlmostEqualTo(CurveUtils.GetEndPoint(line2, 0))
                && CurveUtils.GetEndPoint(line1, 1).IsAlmostEqualTo(CurveUtils.GetEndPoint(line2, 1));
        }
    }
}
