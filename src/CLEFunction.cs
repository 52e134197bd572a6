/*
 * Comparison node returning 1 when the first operand is less than or equal to the second, else 0.
 */
namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Function &apos;less or equal&apos; as an expression</summary>
    public class CLEFunction : CMathFunction2
    {
        public CLEFunction( CMathFunction f1, CMathFunction f2 ) : base( f1, f2 ) { }
        public CLEFunction( double value, CMathFunction f2 ) : base( value, f2 ) { }
        public CLEFunction( CMathFunction f1, double value ) : base( f1, value ) { }

        public override string Name
        {
            get
            {
                return GetName( "<=" );
            }
        }

        public override double Execute() 
        {
            // 2 <= 2 gives 1, while a NaN operand makes the comparison false and gives 0.
            return ( m_f1.Execute() <= m_f2.Execute() ) ? 1 : 0;
        }

        public override double ExecuteV( int index )
        {
            return ( m_f1.ExecuteV( index ) <= m_f2.ExecuteV( index ) ) ? 1 : 0;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            // The clone keeps the operand order, so it still compares the first subtree against
            // the second.
            return new CLEFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
        }
    }
}
