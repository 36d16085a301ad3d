/*
 * Two data holders with public fields and no constructors. One reports the outcome of adding an
 * image to a metric calibration: counts, exception info and three arrays. The other reports
 * residual and Euclidean error statistics; arrays stay null until assigned.
 */
using System;

namespace Jalrono.Net
{
	// --------------------------------------------------------------------------
	public class MetricCalibAddImageResult
	{
		public uint			uObjectId;
		public uint			uNumberOfModelsFound;
		public uint			uNumberOfModelsAccepted;
		public bool			bExceptionThrown;
		public string		sExceptionText;
		public UInt32 []	auPlanarModelList;
		public UInt32 []	auTestModelId;
		public string []	asResult;
	}
	public class MetricCalibResult
	{
		public Double		dMeanResidual;
		public Double		dMeanEuclidean;
		public Double		dMinEuclidean;
		public Double		dMaxEuclidean;
		public Double		dStdDeviation;
	}
}
