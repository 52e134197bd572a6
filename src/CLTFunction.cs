/*
 * Comparison node returning 1 when the first operand is strictly less than the second, else 0.
 */
namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Function &apos;less than&apos; as an expression</summary>
    public class CLTFunction : CMathFunction2
    {
        public CLTFunction( CMathFunction f1, CMathFunction f2 ) : base( f1, f2 ) { }
        public CLTFunction( double value, CMathFunction f2 ) : base( value, f2 ) { }
        public CLTFunction( CMathFunction f1, double value ) : base( f1, value ) { }

        public override string Name
        {
            get
            {
                return GetName( "<" );
            }
        }

        public override double Execute() 
        {
            // Equal values give 0, as in 1 < 1, and a NaN on either side also gives 0.
            return ( m_f1.Execute() < m_f2.Execute() ) ? 1 : 0;
        }

        public override double ExecuteV( int index )
        {
            // Indexed form compares the two operands' values at the same index, with the same NaN
            // rule.
            return ( m_f1.ExecuteV( index ) < m_f2.ExecuteV( index ) ) ? 1 : 0;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            return new CLTFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
        }
    }
}
