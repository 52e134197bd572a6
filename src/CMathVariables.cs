using System.Collections.Generic;

namespace LANTAVIA.Libraries.MathParser
{
  /// <summary>
  /// Collection of the variables of parsed expressions. A name in [] stands for the name
  /// without the brackets.
  /// </summary>
  public class CMathVariables
  {
    private List<CMathVariable> m_Variables = new List<CMathVariable>();

    private static string UnprotectName(string name)
    {
      if (name.Length > 1 && name[0] == '[' && name[name.Length - 1] == ']')
      {
        return name.Substring(1, name.Length - 2);
      }

      return name;
    }

    /// <summary>
    /// Gives the variable of that name, adding it when there is none.
    /// </summary>
    public CMathVariable CreateVariable(string name)
    {
      CMathVariable variable = GetVariable(name);

      if (variable == null)
      {
        variable = new CMathVariable(UnprotectName(name));
        m_Variables.Add(variable);
      }

      return variable;
    }

    /// <summary>
    /// Index of the variable of that name, or -1.
    /// </summary>
    public int FindAll(string name)
    {
      string plain = UnprotectName(name);
      return m_Variables.FindIndex(variable => variable.Name == plain);
    }

    public CMathVariable GetVariable(string name)
    {
      int index = FindAll(name);
      return (index == -1) ? null : m_Variables[index];
    }

    public void Clear()
    {
      m_Variables.Clear();
    }
  }
}
