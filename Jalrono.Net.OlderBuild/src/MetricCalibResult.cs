/*
 * Plain holder of residual and Euclidean error statistics: mean, minimum, maximum and standard
 * deviation.
 */
namespace Jalrono.Net
{
    public class MetricCalibResult
    {
        public double dMeanResidual;
        public double dMeanEuclidean;
        public double dMinEuclidean;
        public double dMaxEuclidean;
        public double dStdDeviation;
    }
}
