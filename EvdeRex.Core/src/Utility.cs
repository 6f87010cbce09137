/*
 * Small helpers: a wrapper for the native SetForegroundWindow call, reading a property name from a
 * lambda, and computing and checking a one-letter checksum appended to a string.
 */
using System;
using System.Text;

namespace EvdeRex.Core
{
    public static class Utility
    {
        public static int SetForegroundWindow(int hWnd)
        {
            return SafeNativeMethods.SetForegroundWindow(hWnd);
        }

        public static class MyUtils
        {
            public static string GetPropertyName<T>(System.Linq.Expressions.Expression<Func<T>> propertyLambda)
            {
                // Only a lambda whose body is a direct member access yields a MemberExpression.
                // Any other body throws.
                var expression = propertyLambda.Body as System.Linq.Expressions.MemberExpression;
                if (expression == null)
                {
                    throw new ArgumentException(
                        "You must pass a lambda of the form: '() => Class.Property' or '() => object.Property'");
                }

                return expression.Member.Name;
            }

            public static char CalculateASCIIChecksum(string dataToCalculate)
            {
                // Latin-1 maps each character to exactly one byte, so the total is the sum of the
                // character codes.
                var bytesToCalculate = Encoding.GetEncoding("ISO-8859-1").GetBytes(dataToCalculate);
                var total = 0;
                foreach (var chByte in bytesToCalculate)
                {
                    total += chByte;
                }
                // Maps the sum onto 'A' to 'Z'. For example, "AB" gives 65 + 66 = 131, 131 % 26 =
                // 1, and 1 + 65 = 66, which is 'B'.
                return Convert.ToChar(total % 26 + 65);
            }

            public static bool EvaluateChecksum(string dataToCalculate)
            {
                // The last character is taken as the check letter, so "ABB" validates. An empty
                // string makes Substring throw ArgumentOutOfRangeException.
                string str = dataToCalculate.Substring(0, dataToCalculate.Length - 1);
                char checkDigit = CalculateASCIIChecksum(str);
                return (checkDigit == dataToCalculate[dataToCalculate.Length - 1]);
            }
        }
    }
}
