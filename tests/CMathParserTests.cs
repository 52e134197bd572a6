/*
 * xUnit tests that parse expression text, bind the variables the parser created, then check what
 * the tree runs to. The Parse helper fixes the order every test needs: parse first, then set
 * values by name. Later tests trace how the splitter picks the operator it splits at, using inputs
 * whose result changes with the grouping. The last test runs the Evaluate example's Main with the
 * console redirected.
 */
using System;
using System.IO;

using LANTAVIA.Libraries.MathParser;
using LANTAVIA.Libraries.MathParser.Examples;
using Xunit;

namespace LANTAVIA.Libraries.MathParser.Tests
{
  public class CMathParserTests
  {
    /// <summary>
    /// Parses text as a caller does, then binds the name/value pairs that follow it.
    /// </summary>
    private static CMathFunction Parse(CMathVariables variables, string text, params object[] pairs)
    {
      // Binding has to follow Parse because parsing is what adds the variables to the collection.
      CMathFunction function = new CMathParser(variables).Parse(text);

      for (int i = 0; i < pairs.Length; i += 2)
      {
        // A name must match the stored form, such as "X" for x. An unknown name makes GetVariable
        // return null, and the assignment then throws NullReferenceException.
        variables.GetVariable((string)pairs[i]).Value = pairs[i + 1];
      }

      return function;
    }

    private static double Run(string text, params object[] pairs)
    {
      return Parse(new CMathVariables(), text, pairs).Execute();
    }

    [Fact]
    public void LogicGivesOneOrZero()
    {
      Assert.IsType<Logic.CAndFunction>(Parse(new CMathVariables(), "X AND NOT Y"));
      // X = 1 and Y = 0: NOT Y gives 1, so the AND gives 1.
      Assert.Equal(1, Run("X AND NOT Y", "X", 1.0, "Y", 0.0));
      Assert.Equal(1, Run("X || Y", "X", 0.0, "Y", 3.0));
      Assert.Equal(0, Run("X XOR Y", "X", 2.0, "Y", 1.0));
      Assert.Equal(0, Run("!X", "X", -1.0));
    }

    [Fact]
    public void BitwiseWorksOnIntegers()
    {
      Assert.IsType<Bitwise.CAndFunction>(Parse(new CMathVariables(), "X & 3"));
      // 6 is binary 110 and 3 is 011. AND gives 010 = 2, OR 1 gives 111 = 7, XOR 3 gives 101 = 5,
      // and ~6 is -7 in two's complement.
      Assert.Equal(2, Run("X & 3", "X", 6.0));
      Assert.Equal(7, Run("X | 1", "X", 6.0));
      Assert.Equal(5, Run("X ^ 3", "X", 6.0));
      Assert.Equal(-7, Run("~X", "X", 6.0));
      Assert.Equal(24, Run("X << 2", "X", 6.0));
      Assert.Equal(3, Run("X >> 1", "X", 6.0));
    }

    [Fact]
    public void CompareNumbersAndStrings()
    {
      Assert.Equal(1, Run("X > 1", "X", 2.0));
      Assert.Equal(0, Run("X <= 1", "X", 2.0));
      Assert.Equal(1, Run("X >= 2", "X", 2.0));
      Assert.Equal(0, Run("X < 2", "X", 2.0));
      Assert.Equal(0, Run("X != 2", "X", 2.0));
      Assert.Equal(1, Run("Y == \"on\"", "Y", "on"));
      Assert.Equal(1, Run("Y != \"on\"", "Y", "off"));
      Assert.Equal(1, Run("Y == Z", "Y", "on", "Z", "on"));
    }

    [Fact]
    public void NamesBecomeVariablesBoundAfterParsing()
    {
      CMathVariables variables = new CMathVariables();
      CMathParser parser = new CMathParser(variables);
      // Plain x is stored upper-cased as X, while [y] keeps its case as y.
      CMathFunction function = parser.Parse("x > 1 AND [y]");

      Assert.NotNull(variables.GetVariable("X"));
      Assert.Null(variables.GetVariable("x"));
      variables.GetVariable("X").Value = 2.0;
      variables.GetVariable("y").Value = 1.0;
      Assert.Equal(1, function.Execute());

      // After parsing with true as the second argument, the test expects X to be gone from the
      // collection.
      parser.Parse("Z", true);
      Assert.Null(variables.GetVariable("X"));

      CMathVariables other = new CMathVariables();
      parser.Variables = other;
      parser.Parse("W");
      Assert.NotNull(other.GetVariable("W"));
      Assert.Null(variables.GetVariable("W"));

      CMathVariables sensors = new CMathVariables();
      // The test expects the pattern to make s.temp a single name, which IsIdentity would reject
      // because of the '.'.
      function = new CMathParser(sensors, @"s\.\w+").Parse("s.temp > 20");
      sensors.GetVariable("s.temp").Value = 25.0;
      Assert.Equal(1, function.Execute());
    }

    [Fact]
    public void SeriesRunElementByElement()
    {
      CMathFunction function = Parse(new CMathVariables(), "X > 1 AND Y",
        "X", new double[] { 0, 2, 3 }, "Y", new double[] { 1, 1, 0 });

      // Element by element: 0 > 1 gives 0, then 2 > 1 AND 1 gives 1, then 3 > 1 AND 0 gives 0.
      Assert.Equal(new double[] { 0, 1, 0 },
        new double[] { function.ExecuteV(0), function.ExecuteV(1), function.ExecuteV(2) });
    }

    [Fact]
    public void NameParsesAgainToTheSameResult()
    {
      CMathFunction function = Parse(new CMathVariables(), "(x > 1) AND (y == \"on\")", "X", 2.0, "Y", "on");
      Assert.Equal("((X > 1) && (Y == \"on\"))", function.Name);

      CMathFunction again = Parse(new CMathVariables(), function.Name, "X", 2.0, "Y", "on");
      Assert.Equal(function.Name, again.Name);
      Assert.Equal(1, again.Execute());
    }

    [Fact]
    public void CloneReadsTheOtherVariables()
    {
      CMathFunction function = Parse(new CMathVariables(), "X > 1 AND NOT Y", "X", 0.0, "Y", 0.0);
      CMathVariables other = new CMathVariables();
      // Clone creates X and Y in other, so the GetVariable calls below find them.
      CMathFunction clone = function.Clone(other);
      other.GetVariable("X").Value = 2.0;
      other.GetVariable("Y").Value = 0.0;

      Assert.Equal(1, clone.Execute());
      // The original tree still reads X = 0 from its own collection.
      Assert.Equal(0, function.Execute());
    }

    [Fact]
    public void BracketsGroupAndBadTextThrows()
    {
      Assert.Equal(0, Run(" ((X)) AND (Y) ", "X", 1.0, "Y", 0.0));
      Assert.Equal(0, Run("(X OR Y) AND Z", "X", 1.0, "Y", 0.0, "Z", 0.0));
      Assert.Equal(1, Run("+X > +1", "X", 2.0));

      // The exception message carries the trimmed text that failed to parse.
      Assert.Contains("(X", Assert.Throws<ArgumentException>(() => Run("(X")).Message);
      Assert.Contains("X)(Y", Assert.Throws<ArgumentException>(() => Run("X)(Y")).Message);
      Assert.Contains("X Y", Assert.Throws<ArgumentException>(() => Run("X Y")).Message);

      CMathFunction invalid = new CMathParser(null).Parse("X");
      Assert.IsType<CInvalidFunction>(invalid);
      Assert.True(Double.IsNaN(invalid.Execute()));
    }

    [Fact]
    public void SplitterSkipsQuotesNamesAndWordParts()
    {
      Assert.Equal(1, Run("Y == \"a AND b\"", "Y", "a AND b"));
      // Inside [] the '|' is part of the name and does not split the text.
      Assert.Equal(1, Run("[a|b] > 1", "a|b", 2.0));
      // O follows a letter in COLOR and follows '_' in X_OR, so neither OR splits.
      Assert.Equal(1, Run("COLOR AND X_OR", "COLOR", 1.0, "X_OR", 1.0));
    }

    [Fact]
    public void FirstOperatorOfAStageSplits()
    {
      // The text splits at AND first, giving A AND (B OR C) = 0 AND 1 = 0; grouping as (A AND B)
      // OR C would give 1.
      Assert.Equal(0, Run("A AND B OR C", "A", 0.0, "B", 1.0, "C", 1.0));
      // NOT takes all the rest: NOT (1 AND 0) = 1, where (NOT A) AND B would give 0.
      Assert.Equal(1, Run("NOT A AND B", "A", 1.0, "B", 0.0));
      // The & splits first, giving 6 & (3 == 2) = 6 & 0 = 0; (6 & 3) == 2 would give 1.
      Assert.Equal(0, Run("X & 3 == 2", "X", 6.0));
    }

    [Fact]
    public void ConstantsFoldAtParseTime()
    {
      CMathVariables variables = new CMathVariables();
      CMathParser parser = new CMathParser(variables);

      Assert.Equal(0, Assert.IsType<CConstFunction>(parser.Parse("1 AND 0")).Execute());
      Assert.Equal(2, Assert.IsType<CConstFunction>(parser.Parse("6 & 3")).Execute());
      Assert.Equal(-1, Assert.IsType<CConstFunction>(parser.Parse("~0")).Execute());
      Assert.Equal(1, Assert.IsType<CConstFunction>(parser.Parse("\"on\" == \"on\"")).Execute());
      Assert.Equal(1, Assert.IsType<CConstFunction>(parser.Parse("2.5 > 1")).Execute());
      // An operand that is a variable keeps the tree unfolded, and with X = 1 it runs to 1.
      Assert.Equal(1, Run("2 AND X", "X", 1.0));
    }

    [Fact]
    public void ExamplePrintsNameAndSeries()
    {
      TextWriter console = Console.Out;
      StringWriter output = new StringWriter();
      Console.SetOut(output);

      try
      {
        // Main upper-cases x and y, and prints the Name followed by one line for each of the three
        // elements.
        Assert.Equal(0, Program.Main(new string[] { "X > 1 AND y", "x=0,2,3", "Y=1,1,0" }));
        // The unclosed bracket makes the parse fail. Main writes that message to Console.Error, so
        // output holds only the first call's lines.
        Assert.Equal(1, Program.Main(new string[] { "(X > 1", "X=2" }));
      }
      finally
      {
        // Restoring Console.Out in finally keeps a failed assertion from leaving the console
        // redirected for later tests.
        Console.SetOut(console);
      }

      // Removing '\r' lets the check pass whether lines end in "\r\n" or "\n".
      Assert.Equal("((X > 1) && Y)\n0\n1\n0\n", output.ToString().Replace("\r", ""));
    }
  }
}
