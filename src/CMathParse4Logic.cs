/*
 * Handles the logical operators AND, OR, NOT, XOR and their symbol forms &&, || and ! as a link in
 * the sub-parser chain, with 1 and 0 standing for true and false. IsOperator recognises the
 * operator text. SubParse(char, left, right) then skips the rest of the keyword or symbol after
 * its first character and routes to a Parse4 method. Only the constants 0 and 1 are folded. Any
 * other operand, including other numbers such as 2, is parsed recursively through
 * SubParse(string).
 */
using System;

using LANTAVIA.Libraries.MathParser.Logic;

namespace LANTAVIA.Libraries.MathParser
{
  /// <summary>
  /// Logic expressions parser.
  /// </summary>
  public class CMathParse4Logic : CMathSubParser
  {
    public CMathParse4Logic(CMathSubParser prev) : base(prev)
    {
    }

    #region Private Methods

    /// <summary>
    /// Non-numeric text and fractions map to -1, which IsBoolConstant rejects. Only 0 and 1 count
    /// as boolean constants.
    /// </summary>
    private int BoolConstant(string str)
    {
      double res = NumericConstant(str);

      if (!Double.IsNaN(res) && (res == Math.Truncate(res)))
      {
        return (int)res;
      }

      return -1;
    }

    private bool IsBoolConstant(string str)
    {
      int res = BoolConstant(str);
      return ((res == 0) || (res == 1));
    }

    private CMathFunction Parse4And(string left, string right)
    {
      bool isleft = IsBoolConstant(left);
      bool isright = IsBoolConstant(right);

      if (isleft && isright)
      {
        return new CConstFunction((CMathFunction.IsTrue(BoolConstant(left)) &&
          CMathFunction.IsTrue(BoolConstant(right))) ? 1 : 0);
      }
      
      if (isleft)
      {
        // A constant 0 or 1 operand is passed as an int, while the other side is parsed
        // recursively.
        return new CAndFunction(BoolConstant(left), SubParse(right));
      }
      
      if (isright)
      {
        return new CAndFunction(SubParse(left), BoolConstant(right));
      }
      
      return new CAndFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4Or(string left, string right)
    {
      bool isleft = IsBoolConstant(left);
      bool isright = IsBoolConstant(right);

      if (isleft && isright)
      {
        return new CConstFunction((CMathFunction.IsTrue(BoolConstant(left)) ||
          CMathFunction.IsTrue(BoolConstant(right))) ? 1 : 0);
      }
      
      if (isleft)
      {
        return new COrFunction(BoolConstant(left), SubParse(right));
      }
      
      if (isright)
      {
        return new COrFunction(SubParse(left), BoolConstant(right));
      }
      
      return new COrFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4Not(string right)
    {
      bool isright = IsBoolConstant(right);

      if (isright)
      {
        return new CConstFunction(CMathFunction.IsTrue(BoolConstant(right)) ? 0 : 1);
      }
      
      return new CNotFunction(SubParse(right));
    }

    private CMathFunction Parse4Xor(string left, string right)
    {
      bool isleft = IsBoolConstant(left);
      bool isright = IsBoolConstant(right);

      if (isleft && isright)
      {
        // Constant XOR folds by inequality: 1 XOR 0 gives 1 and 1 XOR 1 gives 0.
        return new CConstFunction((BoolConstant(left) == BoolConstant(right)) ? 0 : 1);
      }
      
      if (isleft)
      {
        return new CXorFunction(BoolConstant(left), SubParse(right));
      }
      
      if (isright)
      {
        return new CXorFunction(SubParse(left), BoolConstant(right));
      }
      
      return new CXorFunction(SubParse(left), SubParse(right));
    }

    #endregion

    internal override bool IsOperator(string str, char prec)
    {
      // Keywords match in upper case only, and CMathParser.Parse upper-cases the text outside
      // quotes and brackets before parsing. A ! followed by = is left for the comparison parser's
      // !=.
      return (str.StartsWith("AND", StringComparison.Ordinal)) ||
        (str.StartsWith("OR", StringComparison.Ordinal)) ||
        (str.StartsWith("NOT", StringComparison.Ordinal)) ||
        (str.StartsWith("XOR", StringComparison.Ordinal)) ||
        (str.StartsWith("&&", StringComparison.Ordinal)) ||
        (str.StartsWith("||", StringComparison.Ordinal)) ||
        (str.StartsWith("!", StringComparison.Ordinal) && !str.StartsWith("!=", StringComparison.Ordinal));
    }

    internal override CMathFunction SubParse(char iChar, string left, string right)
    {
      switch (iChar)
      {
        case 'A':
          // right begins after the first character, so Substring(2) drops the "ND" of AND.
          return Parse4And(left, right.Substring(2));
        
        case '&':
          return Parse4And(left, right.Substring(1));

        // Both OR and || have one more character to skip: the R of OR or the second |.
        case 'O':
        case '|':
          return Parse4Or(left, right.Substring(1));
        
        case 'N':
          // Substring(2) drops the "OT" of NOT; the ! form has nothing more to skip, and both
          // forms use only the right operand.
          return Parse4Not(right.Substring(2));
        
        case '!':
          return Parse4Not(right);
        
        case 'X':
          // Substring(2) drops the "OR" of XOR.
          return Parse4Xor(left, right.Substring(2));
      }

      return ThrowException(iChar, left, right);
    }
  }
}
