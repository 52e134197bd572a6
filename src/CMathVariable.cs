namespace LANTAVIA.Libraries.MathParser
{
  /// <summary>
  /// Named variable of an expression. The caller sets Value after parsing: a number, a string or
  /// a double[] series.
  /// </summary>
  public class CMathVariable
  {
    private string m_Name;
    private object m_Value;

    internal CMathVariable(string name)
    {
      m_Name = name;
    }

    public string Name
    {
      get { return m_Name; }
    }

    public object Value
    {
      get { return m_Value; }
      set { m_Value = value; }
    }

    /// <summary>
    /// Wraps a name in [], which keeps its case when the text is parsed.
    /// </summary>
    public static string ProtectName(string name)
    {
      return "[" + name + "]";
    }
  }
}
