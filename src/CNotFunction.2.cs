namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Bitwise &apos;not&apos; function as an expression</summary>
    namespace Bitwise
    {
        /// <summary>
        /// Shares its name with the logical CNotFunction. The operand is truncated to int.
        /// </summary>
        public class CNotFunction : CMathFunction
        {
            private CMathFunction m_f;

            public CNotFunction( CMathFunction f )
            {
                m_f = f;
            }

            public override string Name
            {
                get
                {
                    return "~" + m_f.Name;
                }
            }

            public override double Execute()
            {
                return ~(int) m_f.Execute();
            }

            public override double ExecuteV( int index )
            {
                return ~(int) m_f.ExecuteV( index );
            }

            public override CMathFunction Clone( CMathVariables variables )
            {
                return new CNotFunction( m_f.Clone( variables ) );
            }
        }
    }
}
