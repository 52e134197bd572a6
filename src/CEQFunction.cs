/*
 * Equality node that yields 1 when its two operands compare equal through Equals and 0 otherwise.
 */
using System;

namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Function &apos;equal&apos; as an expression</summary>
    public class CEQFunction : CMathFunction2
    {
        public CEQFunction( CMathFunction f1, CMathFunction f2 ) : base( f1, f2 ) { }
        public CEQFunction( double value, CMathFunction f2 ) : base( value, f2 ) { }
        public CEQFunction( CMathFunction f1, double value ) : base( f1, value ) { }

        public override string Name
        {
            get
            {
                return GetName( "==" );
            }
        }

        public override double Execute() 
        {
            // The scalar path compares the ExecuteG results with Equals, not the doubles returned
            // by Execute.
            return ( m_f1.ExecuteG().Equals( m_f2.ExecuteG() ) ) ? 1 : 0;
        }

        public override double ExecuteV( int index )
        {
            // double.Equals treats NaN as equal to NaN, unlike ==, so two NaN values here give 1.
            return ( m_f1.ExecuteV( index ).Equals( m_f2.ExecuteV( index ) ) ) ? 1 : 0;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            return new CEQFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
        }
    }
}
