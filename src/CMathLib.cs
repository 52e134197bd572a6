/*
 * Holds numeric constants and small static math helpers for the parser; it keeps no state beyond
 * read-only fields computed once when the class is first used.
 */
using System;

namespace LANTAVIA.Libraries.MathParser
{
  internal static class CMathLib
  {
    public const int FALSE = 0;
    public const int TRUE  = 1;

    public const double PI = 3.1415926535897932384626433832795;

    public static readonly double _1_SQRTPI = 1/Math.Sqrt(PI);
    
    public static readonly double _2_SQRTPI = 2/Math.Sqrt(PI);
    public const double _1_PI = 0.3183098861837906715377675267450;
    public const double _2_PI = 0.6366197723675813430755350534900;
    public const double PI_2 = 1.5707963267948966192313216916398;
    public const double PI_4 = 0.7853981633974483096156608458199;

    public const double E = 2.71828182845904523536028747135266;

    public static readonly double LOG2E = Math.Log(E, 2);
    
    public static readonly double LOG10E = Math.Log10(E);
    
    public static readonly double LN2 = Math.Log(2, E);
    
    public static readonly double LN10 = Math.Log(10, E);
    
    public static readonly double SQRT2 = Math.Sqrt(2);
    
    public static readonly double SQRT_2 = Math.Sqrt(0.5);

    /// <summary>
    /// Math.Sign yields -1, 0 or 1, returned here as a double, and throws ArithmeticException for
    /// NaN.
    /// </summary>
    public static double Sign(double x)
    {
      return Math.Sign(x);
    }

    public static double Sqr(double x)
    {
      return x * x;
    }

    public static double Asinh(double x)
    {
      return Math.Log(x + Math.Sqrt(x * x + 1));
    }

    public static double Acosh(double x)
    {
      // For any x below 1 the result is NaN.
      return Math.Log(x + Math.Sqrt(x * x - 1));
    }

    public static double Atanh(double x)
    {
      return 0.5 * Math.Log((1 + x)/(1 - x));
    }

    public static double Deg(double x)
    {
      return x * 180 / PI;
    }

    public static double Rad(double x)
    {
      return x * PI / 180;
    }

    public static int Roundup(double x)
    {
      // Adds ±0.5 and lets the int cast truncate toward zero, so halves round away from zero: 2.5
      // gives 3, -2.5 gives -3 and 2.4 gives 2.
      double z = (x < 0) ? -0.5 : 0.5;
      
      // NOTE: truncation and conversions to the nearest integer
      return (int) ((x + z));
    }

    public static int Round(double x)
    {
      // Same half-away-from-zero rule as Roundup: -2.5 becomes Ceiling(-3.0) = -3.
      return (x >= 0) ? (int)Math.Floor(x + .5) : (int)Math.Ceiling(x - .5);
    }

    public static double Precround(double x, short precision)
    {
      if (precision < 0)
      {
        return x;
      }

      // Truncates toward negative infinity at the given number of decimals: 3.14159 with precision
      // 2 gives Floor(314.159)/100 = 3.14, while -1.234 gives -1.24.
      double m = Math.Pow(10, precision);
      double d = Math.Floor(x*m);
      return d/m;
    }

    public static double Safelog(double x)
    {
      // Zero and negative input is replaced by 0.0001, so the result stays finite.
      return Math.Log((x <= 0) ? 0.0001 : x);
    }
  }
}
