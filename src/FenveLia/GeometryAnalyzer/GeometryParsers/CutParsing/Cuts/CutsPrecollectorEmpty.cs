/*
 * Implements ICutsPrecollector without examining geometry: CollectPossibleCuts ignores its
 * arguments and returns the settable Cuts list, which starts empty.
 */
using FenveLia.GeometryAnalyzer.GeometryParsers.BeamParsers.Common;
using FenveLia.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using FenveLia.GeometryAnalyzer.Models;
using System.Collections.Generic;

namespace FenveLia.GeometryAnalyzer.GeometryParsers.CutParsing.Cuts
{
	public class CutsPrecollectorEmpty : ICutsPrecollector
	{
		public List<CutInfo> CollectPossibleCuts(IParsedElement parsedElement, List<FaceInfo> allFacesCur)
		{
			// Every call returns this same list instance, so changes a caller makes to it show up
			// in later results.
			return Cuts;
		}

		public List<CutInfo> Cuts { get; set; } = new List<CutInfo>();
	}
}
