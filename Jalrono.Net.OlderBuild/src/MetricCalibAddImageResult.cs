/*
 * Plain holder of an object id, counts of models found and accepted, an exception flag and text,
 * and arrays of model ids and result strings.
 */
namespace Jalrono.Net
{
    public class MetricCalibAddImageResult
    {
        public uint uObjectId;
        public uint uNumberOfModelsFound;
        public uint uNumberOfModelsAccepted;
        public bool bExceptionThrown;
        public string sExceptionText;
        public uint[] auPlanarModelList;
        public uint[] auTestModelId;
        public string[] asResult;
    }
}
