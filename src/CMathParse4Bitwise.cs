/*
 * Handles the bitwise operators &, |, ~, ^, << and >> as one link in a chain of sub-parsers.
 * CMathParser builds that chain as main parser, logic, bitwise, compare, passing each earlier
 * parser in as prev. IsOperator decides whether text at a position is one of these operators, and
 * SubParse(char, left, right) then routes the operator character to a Parse4 method. When both
 * operands are numeric constants, each Parse4 method folds the result into a CConstFunction.
 * Otherwise it passes a constant side as an int and sends any other side back through
 * SubParse(string) to be parsed recursively.
 */
using System;

using LANTAVIA.Libraries.MathParser.Bitwise;

namespace LANTAVIA.Libraries.MathParser
{
  /// <summary>
  /// Bitwise expressions parser
  /// </summary>
  public class CMathParse4Bitwise : CMathSubParser
  {
    public CMathParse4Bitwise(CMathSubParser prev) : base(prev)
    {
    }

    #region Private Methods

    private int IntConstant(string str)
    {
      double res = NumericConstant(str);

      // NumericConstant is treated as NaN for non-numeric text, and the cast truncates toward
      // zero, so "5.9 & 3" folds to 5 & 3 = 1.
      if (!Double.IsNaN(res))
      {
        return (int)res;
      }
       
      return 0;
    }

    private bool IsIntConstant(string str)
    {
      // Any numeric constant qualifies, fractions included; IntConstant truncates it later.
      double res = NumericConstant(str);
      return (!Double.IsNaN(res));
    }

    private CMathFunction Parse4And(string left, string right)
    {
      bool isleft = IsIntConstant(left);
      bool isright = IsIntConstant(right);

      if (isleft && isright)
      {
        return new CConstFunction(IntConstant(left) & IntConstant(right));
      }
      
      if (isleft)
      {
        return new CAndFunction(IntConstant(left), SubParse(right));
      }
      
      if (isright)
      {
        return new CAndFunction(SubParse(left), IntConstant(right));
      }
      
      return new CAndFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4Or(string left, string right)
    {
      bool isleft = IsIntConstant(left);
      bool isright = IsIntConstant(right);

      if (isleft && isright)
      {
        return new CConstFunction(IntConstant(left) | IntConstant(right));
      }
      
      if (isleft)
      {
        return new COrFunction(IntConstant(left), SubParse(right));
      }
      
      if (isright)
      {
        return new COrFunction(SubParse(left), IntConstant(right));
      }
      
      return new COrFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4Not(string right)
    {
      bool isright = IsIntConstant(right);

      if (isright)
      {
        // Folds to the two's-complement inverse, so ~5 gives -6.
        return new CConstFunction(~(IntConstant(right)));
      }
      
      return new CNotFunction(SubParse(right));
    }

    private CMathFunction Parse4Xor(string left, string right)
    {
      bool isleft = IsIntConstant(left);
      bool isright = IsIntConstant(right);

      if (isleft && isright)
      {
        return new CConstFunction(IntConstant(left) ^ IntConstant(right));
      }
      
      if (isleft)
      {
        return new CXorFunction(IntConstant(left), SubParse(right));
      }
      
      if (isright)
      {
        return new CXorFunction(SubParse(left), IntConstant(right));
      }
      
      return new CXorFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4ShiftL(string left, string right)
    {
      bool isleft = IsIntConstant(left);
      bool isright = IsIntConstant(right);

      if (isleft && isright)
      {
        // C# masks an int shift count to its low five bits, so 1 << 33 folds to 2.
        return new CConstFunction(IntConstant(left) << IntConstant(right));
      }
      
      if (isleft)
      {
        return new CShiftLFunction(IntConstant(left), SubParse(right));
      }
      
      if (isright)
      {
        return new CShiftLFunction(SubParse(left), IntConstant(right));
      }
      
      return new CShiftLFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4ShiftR(string left, string right)
    {
      bool isleft = IsIntConstant(left);
      bool isright = IsIntConstant(right);

      if (isleft && isright)
      {
        return new CConstFunction(IntConstant(left) >> IntConstant(right));
      }
      
      if (isleft)
      {
        return new CShiftRFunction(IntConstant(left), SubParse(right));
      }
      
      if (isright)
      {
        return new CShiftRFunction(SubParse(left), IntConstant(right));
      }
      
      return new CShiftRFunction(SubParse(left), SubParse(right));
    }

    #endregion

    internal override bool IsOperator(string str, char prec)
    {
      // An & or | whose preceding character prec is the same symbol is not counted, so the second
      // character of && or || is never split off as a bitwise operator.
      return (str.StartsWith("&", StringComparison.Ordinal) && prec != '&') ||
        (str.StartsWith("|", StringComparison.Ordinal) && prec != '|') ||
        (str.StartsWith("~", StringComparison.Ordinal)) ||
        (str.StartsWith("^", StringComparison.Ordinal)) ||
        (str.StartsWith("<<", StringComparison.Ordinal)) ||
        (str.StartsWith(">>", StringComparison.Ordinal));
    }

    internal override CMathFunction SubParse(char iChar, string left, string right)
    {
      switch (iChar)
      {
        case '&':
          return Parse4And(left, right);
        
        case '|':
          return Parse4Or(left, right);
        
        case '~':
          return Parse4Not(right);
        
        case '^':
          return Parse4Xor(left, right);
        
        case '<':
          // right still begins with the second '<' of the operator, and Substring(1) drops it
          // before the shift count is parsed.
          return Parse4ShiftL(left, right.Substring(1));
        
        case '>':
          return Parse4ShiftR(left, right.Substring(1));
      }

      // Characters other than the six handled above fall through to ThrowException.
      return ThrowException(iChar, left, right);
    }
  }
}
