/*
 * Rounds a number up to a tidy end-of-range value by scaling it into a small working range, adding
 * a 5% margin, snapping to a candidate from GetTheConsolitatedList and scaling back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DashboardApplication.Model.Common
{
    /// <summary>
    /// Static class to hold the Processing Methods
    /// </summary>
    public static class DataProcessor
    {
        /// <summary>
        /// Gets the end range value.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>Returns the EndRange Value</returns>
        public static double GetEndRangeValue(double number)
        {
            bool? reduce = null;
            double number1 = number / 10, number2 = number / 100;
            // Inputs of 100 or more are divided by 100 and inputs from 10 upward by 10, so 250
            // becomes 2.5.
            double rangeConverted = number2 >= 1 ? number2 : number1 >= 1 ? number1 : number;
            if (rangeConverted < 1)
            {
                // Inputs below 1 are scaled up by 10 or 100, and reduce records which scaling was
                // used so it can be undone at the end.
                double number3 = rangeConverted * 10, number4 = rangeConverted * 100;
                if (number3 >= 1)
                {
                    reduce = true;
                }
                else if (number4 >= 1)
                {
                    reduce = false;
                }

                rangeConverted = number3 < 1 ? number4 < 1 ? rangeConverted : number4 : number3;
            }

            double temp = (rangeConverted / 20) + rangeConverted, result = 0;
            // From 4 to 8 the value is only rounded up, so an input of 5 becomes 6.
            if (rangeConverted >= 4 && rangeConverted <= 8)
            {
                result = Math.Ceiling(temp);
            }
            else
            {
                // For an input of 250, temp is 2.625 and ceil(26.25) is 27, giving candidates 3.2,
                // 2.8, 3.0 and 3.0; 2.8 is nearest to 2.5 and is returned as 280.
                result = GetTheConsolitatedList(Math.Ceiling(temp * 10)).Aggregate((x, y) => Math.Abs(x - rangeConverted) < Math.Abs(y - rangeConverted) ? x : y);
            }

            return reduce == true ? result / 10 : reduce == false ? result / 100 : result * (number2 >= 1 ? 100 : number1 >= 1 ? 10 : 1);
        }

        /// <summary>
        /// Gets the consolitated List.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns the consolidated List</returns>
        public static List<double> GetTheConsolitatedList(double value)
        {
            return new List<double>() { Math.Ceiling((value / 8)) * 8 / 10, Math.Ceiling((value / 7)) * 7 / 10, Math.Ceiling((value / 6)) * 6 / 10, Math.Ceiling((value / 5)) * 5 / 10 };
        }
    }
}
