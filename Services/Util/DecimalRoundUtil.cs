using System;

namespace Services.Util
{
    public class DecimalRoundUtil
    {
        /// <summary>
        /// 四舍五入
        /// </summary>
        public static double Round(double value, int digits)
        {
            return Math.Round(value, digits, MidpointRounding.AwayFromZero);
        }
    }
}
