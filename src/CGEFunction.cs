/*
 * Comparison node returning 1 when the first operand is greater than or equal to the second, else
 * 0, in both scalar and indexed evaluation.
 */
namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Function &apos;greater than or equal&apos; as an expression</summary>
    public class CGEFunction : CMathFunction2
    {
        public CGEFunction( CMathFunction f1, CMathFunction f2 ) : base( f1, f2 ) { }
        public CGEFunction( double value, CMathFunction f2 ) : base( value, f2 ) { }
        public CGEFunction( CMathFunction f1, double value ) : base( f1, value ) { }

        public override string Name
        {
            get
            {
                return GetName( ">=" );
            }
        }

        public override double Execute() 
        {
            // Any comparison with NaN is false, so a NaN operand yields 0, while 2 >= 2 yields 1.
            return ( m_f1.Execute() >= m_f2.Execute() ) ? 1 : 0;
        }

        public override double ExecuteV( int index )
        {
            return ( m_f1.ExecuteV( index ) >= m_f2.ExecuteV( index ) ) ? 1 : 0;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            // Copies the tree by cloning both operand subtrees against the given variables.
            return new CGEFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
        }
    }
}
