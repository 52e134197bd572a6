/*
 * Handles the comparison operators ==, !=, >, <, >= and <= as a link in the same sub-parser chain,
 * producing functions worth 1 for true and 0 for false. SubParse(char, left, right) tells the
 * two-character forms apart by an '=' at the start of right, strips that '=' and routes to a
 * Parse4 method. Each Parse4 method folds two constant operands into a CConstFunction, keeps a
 * single constant side as a value, and parses any other side recursively through SubParse(string).
 * Identical operand text is also folded without being parsed.
 */
using System;

namespace LANTAVIA.Libraries.MathParser
{
  /// <summary>
  /// Comparison expressions parser.
  /// </summary>
  public class CMathParse4Compare : CMathSubParser
  {
    public CMathParse4Compare(CMathSubParser prev) : base(prev)
    {
    }

    #region Private methods

    private CMathFunction Parse4GE(string left, string right)
    {
      bool isl = IsConstant(left);
      bool isr = IsConstant(right);

      if (isl && isr)
      {
        // Ordering operators compare NumericConstant values, so "3>=2" folds to 1.
        return new CConstFunction((NumericConstant(left) >= NumericConstant(right)) ? 1 : 0);
      }
      else if (isl)
      {
        return new CGEFunction(NumericConstant(left), SubParse(right));
      }
      else if (isr)
      {
        return new CGEFunction(SubParse(left), NumericConstant(right));
      }

      // Reached only when neither side is constant: identical text such as X>=X is taken as equal
      // and folds to 1, and <= does the same.
      if (left == right)
      {
        return new CConstFunction(1);
      }
      
      return new CGEFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4LE(string left, string right)
    {
      bool isl = IsConstant(left);
      bool isr = IsConstant(right);

      if (isl && isr)
      {
        return new CConstFunction((NumericConstant(left) <= NumericConstant(right)) ? 1 : 0);
      }
      
      if (isl)
      {
        return new CLEFunction(NumericConstant(left), SubParse(right));
      }
      
      if (isr)
      {
        return new CLEFunction(SubParse(left), NumericConstant(right));
      }
      
      if (left == right)
      {
        return new CConstFunction(1);
      }
      
      return new CLEFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4EQ(string left, string right)
    {
      // The identical-text shortcut comes first here, before any constant check, so "A==A" folds
      // to 1 without either side being parsed.
      if (left == right)
      {
        return new CConstFunction(1);
      }
      
      bool isl = IsConstant(left);
      bool isr = IsConstant(right);
      
      if (isl && isr)
      {
        // Equality compares the Constant values with Equals rather than NumericConstant, and a
        // constant side is wrapped in a CConstFunction instead of being passed as a number.
        return new CConstFunction((Constant(left).Equals(Constant(right))) ? 1 : 0); 
      }

      if (isl)
      {
        return new CEQFunction(new CConstFunction(Constant(left)), SubParse(right));
      }
      
      if (isr)
      {
        return new CEQFunction(SubParse(left), new CConstFunction(Constant(right)));
      }
      
      return new CEQFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4NE(string left, string right)
    {
      if (left == right)
      {
        // Identical text folds to 0, the inverse of Parse4EQ.
        return new CConstFunction(0);
      }
      
      bool isl = IsConstant(left);
      bool isr = IsConstant(right);
      
      if (isl && isr)
      {
        return new CConstFunction((Constant(left).Equals(Constant(right))) ? 0 : 1); 
      }

      if (isl)
      {
        return new CNEFunction(new CConstFunction(Constant(left)), SubParse(right));
      }
      
      if (isr)
      {
        return new CNEFunction(SubParse(left), new CConstFunction(Constant(right)));
      }
      
      return new CNEFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4GT(string left, string right)
    {
      bool isl = IsConstant(left);
      bool isr = IsConstant(right);

      if (isl && isr)
      {
        return new CConstFunction((NumericConstant(left) > NumericConstant(right)) ? 1 : 0);
      }
      else if (isl)
      {
        return new CGTFunction(NumericConstant(left), SubParse(right));
      }
      else if (isr)
      {
        return new CGTFunction(SubParse(left), NumericConstant(right));
      }
      
      // A strict comparison of identical text folds to 0, as in Parse4LT.
      if (left == right)
      {
        return new CConstFunction(0);
      }
      
      return new CGTFunction(SubParse(left), SubParse(right));
    }

    private CMathFunction Parse4LT(string left, string right)
    {
      bool isl = IsConstant(left);
      bool isr = IsConstant(right);

      if (isl && isr)
      {
        return new CConstFunction((NumericConstant(left) < NumericConstant(right)) ? 1 : 0);
      }
      else if (isl)
      {
        return new CLTFunction(NumericConstant(left), SubParse(right));
      }
      else if (isr)
      {
        return new CLTFunction(SubParse(left), NumericConstant(right));
      }
      
      if (left == right)
      {
        return new CConstFunction(0);
      }
      
      return new CLTFunction(SubParse(left), SubParse(right));
    }

    #endregion

    internal override bool IsOperator(string str, char prec)
    {
      // A > or < directly after the same character (prec) is not taken as a comparison, so the
      // second half of >> or << is skipped.
      return (str.StartsWith("==", StringComparison.Ordinal)) ||
          (str.StartsWith("!=", StringComparison.Ordinal)) ||
          (str.StartsWith(">", StringComparison.Ordinal) && !(prec == '>')) ||
          (str.StartsWith("<", StringComparison.Ordinal) && !(prec == '<')) ||
          (str.StartsWith(">=", StringComparison.Ordinal)) ||
          (str.StartsWith("<=", StringComparison.Ordinal));
    }

    internal override CMathFunction SubParse(char iChar, string left, string right)
    {
      // right must be non-empty, because its first character is read unconditionally.
      char ch = right[0];

      // prefix for >=, <=, == or != operators
      if (ch == '=')
      {
        // cright is the second operand without its '=': "A>=5" arrives as '>', "A", "=5" and
        // becomes Parse4GE("A", "5").
        string cright = right.Substring(1);

        switch (iChar)
        {
          case '>':
            return Parse4GE(left, cright);

          case '<':
            return Parse4LE(left, cright);

          case '=':
            return Parse4EQ(left, cright);

          case '!':
            return Parse4NE(left, cright);
        }

        // Any other character followed by '=' goes to ThrowException.
        return ThrowException(iChar, left, cright);
      }

      switch (iChar)
      {
        case '>':
          return Parse4GT(left, right);

        case '<':
          return Parse4LT(left, right);
      }

      // Without a following '=', only > and < are valid, so a lone = or ! ends here.
      return ThrowException(iChar, left, right);

    }
  }
}
