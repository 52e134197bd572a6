using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace LANTAVIA.Libraries.MathParser
{
  /// <summary>
  /// Base of the parser and of its stages. Each stage splits the text at its first operator and
  /// hands the operands back up the chain, so that every operand is parsed by the whole chain.
  /// </summary>
  public abstract class CMathSubParser
  {
    protected CMathSubParser m_Next;
    private CMathSubParser m_Prev;

    protected CMathSubParser()
    {
    }

    protected CMathSubParser(CMathSubParser prev)
    {
      m_Prev = prev;
      prev.m_Next = this;
    }

    #region Chain

    /// <summary>
    /// True when an operator of this stage starts str; prec is the character before it.
    /// </summary>
    internal abstract bool IsOperator(string str, char prec);

    /// <summary>
    /// Builds the node of operator iChar; right starts just after the operator's first character.
    /// </summary>
    internal abstract CMathFunction SubParse(char iChar, string left, string right);

    protected virtual CMathFunction SubParse(string str)
    {
      return m_Prev.SubParse(str);
    }

    protected virtual bool IsVariable(string name)
    {
      return m_Prev.IsVariable(name);
    }

    protected virtual CMathVariable GetVariable(string name)
    {
      return m_Prev.GetVariable(name);
    }

    /// <summary>
    /// Splits str at the first operator of this stage outside "...", [...] and round brackets.
    /// A letter that follows a letter, digit or '_' belongs to a name, so COLOR holds no OR.
    /// Without an operator the next stage is asked.
    /// </summary>
    internal CMathFunction Parse(string str)
    {
      for (int i = 0; i < str.Length; i++)
      {
        char ch = str[i];

        if (ch == '"' || ch == '[' || ch == '(')
        {
          int close = FindClose(str, i);
          i = (close < 0) ? str.Length : close;
          continue;
        }

        char prec = (i == 0) ? ' ' : str[i - 1];

        if (Char.IsLetter(ch) && (Char.IsLetterOrDigit(prec) || prec == '_'))
        {
          continue;
        }

        if (IsOperator(str.Substring(i), prec))
        {
          return SubParse(ch, str.Substring(0, i), str.Substring(i + 1));
        }
      }

      if (m_Next != null)
      {
        return m_Next.Parse(str);
      }

      return ThrowException(str);
    }

    #endregion

    #region Brackets

    /// <summary>
    /// Index of the character that closes the "...", [...] or (...) span opened at start, or -1.
    /// Spans inside round brackets are skipped whole.
    /// </summary>
    private static int FindClose(string str, int start)
    {
      char open = str[start];

      if (open != '(')
      {
        return str.IndexOf((open == '[') ? ']' : '"', start + 1);
      }

      for (int i = start + 1; i < str.Length; i++)
      {
        char ch = str[i];

        if (ch == ')')
        {
          return i;
        }

        if (ch == '"' || ch == '[' || ch == '(')
        {
          i = FindClose(str, i);

          if (i < 0)
          {
            return -1;
          }
        }
      }

      return -1;
    }

    /// <summary>
    /// True when the round brackets from start on close in order and all close; brackets
    /// inside "..." and [...] do not count.
    /// </summary>
    protected bool CheckBrackets(string str, int start)
    {
      // One more pair around the text closes at its end exactly when the brackets inside do.
      string enclosed = "(" + str.Substring(start) + ")";
      return (FindClose(enclosed, 0) == enclosed.Length - 1);
    }

    /// <summary>
    /// Strips the brackets that enclose the whole text while they do: (A) AND (B) stays.
    /// </summary>
    protected string TrimLRBrackets(string str)
    {
      str = str.Trim();

      while (str.StartsWith("(", StringComparison.Ordinal) && FindClose(str, 0) == str.Length - 1)
      {
        str = str.Substring(1, str.Length - 2).Trim();
      }

      return str;
    }

    #endregion

    #region Names and constants

    /// <summary>
    /// A name (a letter or '_', then letters, digits or '_') or a name in [].
    /// </summary>
    protected bool IsIdentity(string str)
    {
      return Regex.IsMatch(str, @"^(?:[\p{L}_][\p{L}\p{Nd}_]*|\[[^\]]+\])$");
    }

    private static bool IsString(string str)
    {
      str = str.Trim();
      return (str.Length > 1) && (str[0] == '"') && (str.IndexOf('"', 1) == str.Length - 1);
    }

    protected bool IsConstant(string str)
    {
      return IsString(str) || !Double.IsNaN(NumericConstant(str));
    }

    /// <summary>
    /// The number as a double, or the text between the double quotes of a string.
    /// </summary>
    protected object Constant(string str)
    {
      if (IsString(str))
      {
        str = str.Trim();
        return str.Substring(1, str.Length - 2);
      }

      return NumericConstant(str);
    }

    /// <summary>
    /// A number in invariant culture, spaces around allowed, or NaN.
    /// </summary>
    protected double NumericConstant(string str)
    {
      double value;

      if (Double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
      {
        return value;
      }

      return Double.NaN;
    }

    #endregion

    #region Errors

    protected CMathFunction ThrowException(string str)
    {
      throw new ArgumentException("Cannot parse '" + str.Trim() + "'");
    }

    protected CMathFunction ThrowException(char iChar, string left, string right)
    {
      throw new ArgumentException("Cannot parse '" + left + iChar + right + "' at operator '" + iChar + "'");
    }

    #endregion
  }
}
