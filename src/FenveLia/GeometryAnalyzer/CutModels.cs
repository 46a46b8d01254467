using System.Collections.Generic;
using FenveLia.GeometryAnalyzer.GeometryParsers.BeamParsers.Common;
using FenveLia.GeometryAnalyzer.Models;

namespace FenveLia.GeometryAnalyzer.GeometryParsers.BeamParsers.Common
{
    /// <summary>
    /// A cut found on a parsed element.
    /// </summary>
    public class CutInfo
    {
    }
}

namespace FenveLia.GeometryAnalyzer.Models
{
    /// <summary>
    /// A face of a parsed element.
    /// </summary>
    public class FaceInfo
    {
    }
}

namespace FenveLia.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces
{
    /// <summary>
    /// An element whose geometry has been parsed.
    /// </summary>
    public interface IParsedElement
    {
    }

    /// <summary>
    /// Finds the cuts that an element's faces may form.
    /// </summary>
    public interface ICutsPrecollector
    {
        List<CutInfo> CollectPossibleCuts(IParsedElement parsedElement, List<FaceInfo> allFacesCur);
    }
}
