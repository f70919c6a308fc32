using System;
using System.Collections.Generic;
using System.Linq;

namespace QuaveTix.Helpers
{
    /// <summary>
    /// Sample statistics on lists of readings, plus 95% upper confidence limits built from
    /// per-location means.
    /// </summary>
    public static class MathHelper
    {
        /// <summary>
        /// Returns the mean of a list of double values.
        /// </summary>
        /// <param name="values">List of doubles</param>
        /// <returns>The mean of the doubles, or 0</returns>
        public static double Mean(this List<double> values)
        {
            if (values.Count == 0)  return 0;
            return Mean(values, 0, values.Count);
        }

        /// <summary>
        /// Returns the mean of a section of a list of double values.
        /// </summary>
        /// <param name="values">List of doubles</param>
        /// <param name="start">First value to include (incliusive)</param>
        /// <param name="end">Last value to include (exclusive)</param>
        /// <returns>The mean of the section</returns>
        public static double Mean(this List<double> values, int start, int end)
        {
            double sum = 0;
            for (int i = start; i < end; i++)
            {
                sum += values[i];
            }
            // An empty range divides 0 by 0 and gives NaN, which is why the whole-list overload
            // returns 0 first.
            return sum / (end - start);
        }


        /// <summary>
        /// Returns the variance of a list of double values.
        /// </summary>
        /// <param name="values">List of doubles</param>
        /// <returns>The variance of the doubles, or 0</returns>
        public static double Variance(this List<double> values)
        {
            // An empty list gives a mean of 0 and a divisor of -1, so the result is -0 rather than
            // an error.
            return Variance(values, Mean(values), 0, values.Count);
        }
        /// <summary>
        /// Returns the variance of a list of double values, using a precomputed mean.
        /// </summary>
        /// <param name="values">List of doubles</param>
        /// <param name="mean">Precomputed mean value</param>
        /// <returns>The variance of the doubles</returns>
        public static double Variance(this List<double> values, double mean)
        {
            return Variance(values, mean, 0, values.Count);
        }
        /// <summary>
        /// Returns the variance of a section of a list of double values
        /// </summary>
        /// <param name="values">List of doubles</param>
        /// <param name="mean">Precomputed mean value</param>
        /// <param name="start">First value to include (incliusive)</param>
        /// <param name="end">Last value to include (exclusive)</param>
        /// <returns>The variance of the doubles in the section</returns>
        public static double Variance(this List<double> values, double mean, int start, int end)
        {
            double ret = 0;
            for (int i = start; i < end; i++)
            {
                ret += Math.Pow(values[i] - mean, 2);
            }
            // Divides by n - 1 for the sample variance. A one-value range gives 0/0, which is NaN.
            int dof = end - start - 1;
            return ret / dof;
        }


        /// <summary>
        /// Returns the standard deviation of a list of double values.
        /// </summary>
        /// <param name="values">List of doubles</param>
        /// <returns>The standard of the doubles, or 0</returns>
        public static double StandardDeviation(this List<double> values)
        {
            // Only the empty list is caught here. A single value still reaches the n - 1 divisor
            // and gives NaN.
            if (values.Count == 0) return 0;
            return StandardDeviation(values, 0, values.Count);
        }
        /// <summary>
        /// Returns the standard deviation of a section of a list of double values
        /// </summary>
        /// <param name="values">List of doubles</param>
        /// <param name="start">First value to include (incliusive)</param>
        /// <param name="end">Last value to include (exclusive)</param>
        /// <returns>The standard deviation of the doubles in the section</returns>
        public static double StandardDeviation(this List<double> values, int start, int end)
        {
            return Math.Sqrt(Variance (values, Mean (values, start, end), start, end));
        }


        /// <summary>
        /// Returns the standard error of a list of double values, using a precomputed standard deviation.
        /// </summary>
        /// <param name="standardDeviation">Precomputed standard deviation value</param>
        /// <param name="numberOfLocations">Number of locations made from</param>
        /// <returns>The standard error of the doubles, or 0</returns>
        public static double StandardError(double standardDeviation, int numberOfLocations)
        {
            // Standard deviation over the root of the count, e.g. 2 / sqrt(4) = 1. A count of zero
            // or less returns 0 instead of dividing.
            return numberOfLocations <= 0 ? 0 : standardDeviation / Math.Sqrt(numberOfLocations);
        }

        /// <summary>
        /// Calculates 95% upper confidence limit 
        /// </summary>
        public static double Calculate95UCL2Decimal(this List<double?> locationMeans)
        {
            // Null means are dropped for the mean, deviation and count.
            var means= locationMeans.Where(locationMean=>locationMean.HasValue).Select(locationMean=>locationMean.Value).ToList();
            var sd = StandardDeviation(means);
            return Calculate95UCL2Decimal(Mean(means), StandardError(sd, means.Count), means.Count);
        }
        public static double Calculate95UCL2Decimal(double channelMean, double channelStandardError, int numberOfLocations)
        {
            // The t table only covers 2 to 9 locations; any other count returns 0.
            if(numberOfLocations<2 || numberOfLocations >9) 
                return 0;
            // Indexed by location count, holding one-sided 95% Student t for count - 1 degrees of
            // freedom. Slots 0 and 1 are never read. Example: mean 10, standard error 0.5, 4
            // locations gives 10 + 2.35 * 0.5 = 11.175.
            var tConstants = new double [] { 0, 0, 6.31, 2.92, 2.35, 2.13, 2.02, 1.94, 1.90, 1.86 };
            return channelMean + tConstants[numberOfLocations] * channelStandardError ;
        }
        public static double Calculate95UCL1Decimal(this List<double?> locationMeans)
        {
            var means = locationMeans.Where(locationMean => locationMean.HasValue).Select(locationMean => locationMean.Value).ToList();            
            var sd = StandardDeviation(means);
            return Calculate95UCL1Decimal(Mean(means), StandardError(sd, means.Count), means.Count);
        }

        public static double Calculate95UCL1Decimal(double channelMean, double channelStandardError, int numberOfLocations)
        {
            if (numberOfLocations < 2 || numberOfLocations > 9)
                return 0;
            // The same t values rounded to one decimal, so 4 locations gives 10 + 2.40 * 0.5 =
            // 11.2.
            var tConstants = new double[] { 0, 0, 6.30, 2.90, 2.40, 2.10, 2.00, 1.90, 1.90, 1.90 };
            return channelMean + tConstants[numberOfLocations] * channelStandardError;
        }
    }
}
