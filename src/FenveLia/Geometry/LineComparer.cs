/*
 * Lets Revit lines serve as keys in hash-based collections, comparing them through LineUtils and
 * hashing the text of both endpoints.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace FenveLia.Geometry
{
    public class LineComparer : IEqualityComparer<Line>
    {
        public bool Equals(Line x, Line y) =>
            LineUtils.AreLinesEqual(x, y);

        public int GetHashCode(Line obj)
        {
            try
            {
                return (
                    CurveUtils.GetEndPoint(obj, 0).ToString() +
                    CurveUtils.GetEndPoint(obj, 1).ToString()
                )
                .GetHashCode();
            }
            catch { }
            // Reached only when reading either endpoint throws; falls back to the line object's
            // own hash.
            return obj.GetHashCode();
        }
    }
}
