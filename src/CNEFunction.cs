/*
 * Inequality node that yields 1 when its operands differ according to Equals and 0 when they
 * match, the negation of the equality node.
 */
using System;

namespace LANTAVIA.Libraries.MathParser
{
    /// <summary>Function &apos;not equal&apos; as an expression</summary>
    public class CNEFunction : CMathFunction2
    {
        public CNEFunction( CMathFunction f1, CMathFunction f2 ) : base( f1, f2 ) { }
        public CNEFunction( double value, CMathFunction f2 ) : base( value, f2 ) { }
        public CNEFunction( CMathFunction f1, double value ) : base( f1, value ) { }

        public override string Name
        {
            get
            {
                return GetName( "!=" );
            }
        }

        public override double Execute() 
        {
            // The scalar path negates Equals on the ExecuteG results, not on the values returned
            // by Execute.
            return ( !m_f1.ExecuteG().Equals( m_f2.ExecuteG() ) ) ? 1 : 0;
        }

        public override double ExecuteV( int index )
        {
            // Because double.Equals treats two NaN values as equal, NaN against NaN gives 0 here.
            return ( !m_f1.ExecuteV( index ).Equals( m_f2.ExecuteV( index ) ) ) ? 1 : 0;
        }

        public override CMathFunction Clone( CMathVariables variables )
        {
            return new CNEFunction( m_f1.Clone( variables ), m_f2.Clone( variables ) );
        }
    }
}
