using System;
using System.Text;
using System.Text.RegularExpressions;

namespace LANTAVIA.Libraries.MathParser
{
  /// <summary>
  /// Class of the main parser
  /// </summary>
  public class CMathParser : CMathSubParser
  {
    private CMathVariables m_Variables;
    private string m_Pattern = string.Empty;

    /// <summary>
    /// The chain is built here: each sub-parser takes the previous one, so this parser hands text
    /// it cannot handle to the logic, bitwise and compare stages in turn.
    /// </summary>
    private CMathParser()
    {
      CMathSubParser logic = new CMathParse4Logic(this);
      CMathSubParser bitwise = new CMathParse4Bitwise(logic);
      new CMathParse4Compare(bitwise);
    }

    public CMathParser(CMathVariables variables) : 
      this()
    {
      m_Variables = variables;
    }

    public CMathParser(CMathVariables variables, string pattern) :
      this(variables)
    {
      m_Pattern = pattern;
    }

    #region Variables

    public CMathVariables Variables
    {
      get { return m_Variables; }
      set { m_Variables = value; }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Terminal step: strips spaces, balanced outer brackets and leading plus signs, then accepts
    /// an identifier or constant, otherwise passes the text on to m_Next.
    /// </summary>
    protected override CMathFunction SubParse(string str)
    {
      // use regular string operation, not regular expressions - it's faster
      str = str.TrimEnd();
      str = str.TrimStart();

      // Unbalanced brackets are rejected before trimming, so that stripping the outer pair never
      // makes an invalid string look valid.
      if (!CheckBrackets(str, 0))
      {
        return ThrowException(str);
      }

      str = TrimLRBrackets(str);
      // A unary plus has no effect on the value, so it is dropped before identity and constant
      // checks.
      str = str.TrimStart('+');
      
      if (IsIdentity(str))
      {
        // create new variable and delay bounding
        return new CIdentityFunction(m_Variables.CreateVariable(str));
      }

      if (IsConstant(str))
      {
        return new CConstFunction(Constant(str));
      }

      if (m_Next != null)
      {
        return m_Next.Parse(str);
      }

      return ThrowException(str);
    }

    protected override bool IsVariable(string name)
    {
      return (m_Variables.FindAll(name) != -1);
    }

    protected override CMathVariable GetVariable(string name)
    {
      return m_Variables.GetVariable(name);
    }

    internal override bool IsOperator(string str, char prec)
    {
      // this class is the terminal parser
      return false;
    }

    internal override CMathFunction SubParse(char iChar, string left, string right)
    {
      // this class is the terminal parser
      return ThrowException(iChar, left, right);
    }
    #endregion

    #region Methods

    /// <summary>
    /// Parser.
    /// </summary>
    /// <param name="str">String to parse</param>
    /// <returns>CMathFunction class</returns>
    public CMathFunction Parse(string str)
    {
      // Without a variable collection no identifier could be created, so an invalid function is
      // returned instead of a partial parse.
      if (m_Variables == null)
      {
        // the parser is not configured to evaluate variables
        // so we cannot evaluate functions with variables
        return new CInvalidFunction(); 
      }

      // upper case all characters but string between double quotes and braces 
      // [] contains external variable name which is case-sensitive
      string pstr = str;

      // protect strings with brackets
      if (m_Pattern != String.Empty)
      {
        // Text matching the configured pattern is wrapped by ProtectName, so the upper-casing loop
        // below leaves those names as they are.
        Regex exp = new Regex(@"(?<Param>" + m_Pattern + ")");
        pstr = exp.Replace(str, CMathVariable.ProtectName(@"${Param}"));
      }

      char open = ' ';
      StringBuilder tempSb = new StringBuilder(pstr);

      // Upper-cases everything outside "..." and [...] spans; open holds the opening character of
      // the span currently open, or a space when none is.
      for (int i = 0; i < pstr.Length; i++)
      {
        char ch = pstr[i];

        if (open == ' ')
        {
          if (ch == '"' || ch == '[')
          {
            open = ch;
          }
        }
        else
        {
          // A '[' span closes only on ']', and a '"' span only on the next '"'.
          if ((open == '[') && (ch == ']') || (open == ch))
          {
            open = ' ';
          }
        }

        if (open == ' ')
        {
          tempSb[i] = Char.ToUpper(ch);
        }
      }

      // trim multi quotes
      tempSb.Replace("\"\"", "\"");
      pstr = tempSb.ToString();
      
      return SubParse(pstr);
    }

    /// <summary>
    /// Parser overload. 
    /// </summary>
    /// <param name="str">String to parse</param>
    /// <param name="clearVariables">Specify whether to clear variables</param>
    /// <returns>Mathematical function</returns>
    public CMathFunction Parse(string str, bool clearVariables)
    {
      // Clearing happens before parsing, so variables from an earlier expression are not reused.
      if (clearVariables)
      {
        m_Variables.Clear();
      }
      
      return Parse(str); 
    }

    #endregion
  }
}
