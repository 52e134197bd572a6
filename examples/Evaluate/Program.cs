using System;
using System.Globalization;

using LANTAVIA.Libraries.MathParser;

namespace LANTAVIA.Libraries.MathParser.Examples
{
  /// <summary>
  /// Evaluate EXPRESSION [NAME=VALUE ...]: prints the parsed expression's Name, then its result,
  /// one line for each element when a value is a series.
  /// </summary>
  public static class Program
  {
    /// <summary>
    /// "text" in double quotes is a string, numbers separated by commas a series, else a number.
    /// </summary>
    private static object ParseValue(string text)
    {
      if (text.Length > 1 && text.StartsWith("\"") && text.EndsWith("\""))
      {
        return text.Substring(1, text.Length - 2);
      }

      if (text.Contains(","))
      {
        return Array.ConvertAll(text.Split(','), item => Double.Parse(item, CultureInfo.InvariantCulture));
      }

      return Double.Parse(text, CultureInfo.InvariantCulture);
    }

    public static int Main(string[] args)
    {
      if (args.Length == 0)
      {
        Console.Error.WriteLine("usage: Evaluate EXPRESSION [NAME=VALUE ...]");
        return 1;
      }

      try
      {
        CMathVariables variables = new CMathVariables();
        CMathFunction function = new CMathParser(variables).Parse(args[0]);
        int length = -1;

        for (int i = 1; i < args.Length; i++)
        {
          int equals = args[i].IndexOf('=');
          string name = (equals > 0) ? args[i].Substring(0, equals) : args[i];
          // the parser upper-cases names that are not in []
          CMathVariable variable = variables.GetVariable(name.StartsWith("[") ? name : name.ToUpper());

          if (equals <= 0 || variable == null)
          {
            throw new ArgumentException("Not NAME=VALUE with a name of the expression: " + args[i]);
          }

          variable.Value = ParseValue(args[i].Substring(equals + 1));
          double[] series = variable.Value as double[];

          if (series != null && (length == -1 || series.Length < length))
          {
            length = series.Length;
          }
        }

        Console.WriteLine(function.Name);

        if (length == -1)
        {
          Console.WriteLine(function.Execute().ToString(CultureInfo.InvariantCulture));
        }

        for (int i = 0; i < length; i++)
        {
          Console.WriteLine(function.ExecuteV(i).ToString(CultureInfo.InvariantCulture));
        }

        return 0;
      }
      catch (Exception e) when (e is ArgumentException || e is FormatException)
      {
        Console.Error.WriteLine(e.Message);
        return 1;
      }
    }
  }
}
